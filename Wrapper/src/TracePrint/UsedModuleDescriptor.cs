/*
 * Holds the name of a module taken from its generated descriptor.
 */
namespace Wrapper.TracePrint
{
    public class UsedModuleDescriptor
    {
        public string Name;

        public UsedModuleDescriptor(TracePrintGenerated.UsedModuleGeneratedDescriptor GD)
        {
            Name = GD.Name;
        }

    }
}
