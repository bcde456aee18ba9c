/*
 * Records one message group from its generated record: the group id, exposed read-only, and the
 * generated type id held in IdEnum.
 */
namespace Wrapper.TracePrint
{
    public class MessGroupDescriptor
    {
        private TracePrintGenerated.KerDefinesMessGroups m_Group;
        public TracePrintGenerated.KerDefinesGeneratedTypes IdEnum;
        public TracePrintGenerated.KerDefinesMessGroups Group
        {
            get { return m_Group; }
        }

        public MessGroupDescriptor(global::TracePrintGenerated.MessGroupGeneratedDescriptor GD)
        {
            m_Group = GD.Group;
            IdEnum = GD.IdEnum;
        }
    }
}
