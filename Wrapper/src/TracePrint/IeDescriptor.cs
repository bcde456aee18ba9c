/*
 * Holds the descriptor for one IE id: its contents type, a generated type id for contents type 4,
 * and the format delegate that TraceRecordPrinter picks for the contents type. A static UnknownId
 * instance uses id MAX and contents type 0.
 */
namespace Wrapper.TracePrint
{
    public class IEDescriptor
    {
        private TracePrintGenerated.KerDefinesIEs m_Id;
        public CommonUtils.DefsGen.IEContentsType ContentsType;
        public TracePrintGenerated.KerDefinesGeneratedTypes GenTypeId;
        public FormatIEDelegate Format;

        public TracePrintGenerated.KerDefinesIEs Id
        {
            get { return m_Id; }
        }

        private IEDescriptor(TracePrintGenerated.KerDefinesIEs Id)
        {
            m_Id = Id;
            ContentsType = (CommonUtils.DefsGen.IEContentsType)0;
            Format = TraceRecordPrinter.GetDefaultFormatIEDelegate(ContentsType);
        }

        static private IEDescriptor m_UnknownId = new IEDescriptor(TracePrintGenerated.KerDefinesIEs.MAX);
        public static IEDescriptor UnknownId { get { return m_UnknownId; } }

        public IEDescriptor(TracePrintGenerated.IEGeneratedDescriptor GD)
        {
            m_Id = GD.Id;
            ContentsType = GD.ContentsType; 
            // GenTypeId is set only for contents type 4. For any other type it keeps its default
            // value of 0.
            if((int)GD.ContentsType == 4)
                GenTypeId = (TracePrintGenerated.KerDefinesGeneratedTypes)GD.ContentsTypeId;
            Format = TraceRecordPrinter.GetDefaultFormatIEDelegate(ContentsType);
        }
    }
}
