/*
 * Holds one module name as a value type, so each assignment copies it.
 */
namespace TracePrintGenerated
{
    public struct UsedModuleGeneratedDescriptor 
    {
        public UsedModuleGeneratedDescriptor(string Name)
        {
            this.Name = Name;
        }

        public string Name;
    }
}
