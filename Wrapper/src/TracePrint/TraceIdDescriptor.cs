/*
 * Describes one trace id for printing: its contents type, the generated type for generated
 * contents, a record formatter chosen by contents type, format info and trace address. The public
 * constructor builds descriptors from generated data. The private constructor builds only the
 * single shared UnknownId entry.
 */
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
    public class TraceIdDescriptor
    {
        private TracePrintGenerated.KerDefinesTraceIds m_Id;

        public TracePrintGenerated.KerDefinesTraceIds Id
        {
            get
            {
                return m_Id;
            }
        }

        public TraceRecordContentsType ContentsType;
        public TracePrintGenerated.KerDefinesGeneratedTypes GenTypeId;
        public FormatRecordDelegate Formater;
        public TracePrintFormatInfo FormatInfo;
        public TracePrintGenerated.KerDefinesTraceAddresses TraceAddress;

        private TraceIdDescriptor(TracePrintGenerated.KerDefinesTraceIds Id)
        {
            m_Id = Id;
            ContentsType = TraceRecordContentsType.Invalid;
            Formater = TraceRecordPrinter.GetDefaultFormatRecordDelegate(ContentsType);
        }

        /// <summary>
        /// Built once when the class initializes, with id MAX and Invalid contents, and shared by
        /// every read of UnknownId.
        /// </summary>
        private static TraceIdDescriptor m_UnknownId 
            = new TraceIdDescriptor(TracePrintGenerated.KerDefinesTraceIds.MAX);

        public static TraceIdDescriptor UnknownId
        {
            get
            {
                return m_UnknownId;
            }
        }


         public TraceIdDescriptor(TracePrintGenerated.TraceIdGeneratedDescriptor GD)
         {
            m_Id = GD.Id;
            ContentsType = GD.ContentsType;
            Formater = TraceRecordPrinter.GetDefaultFormatRecordDelegate(ContentsType);
            // GenTypeId is set only for generated-type contents; for any other contents it keeps
            // its default value.
            if (ContentsType == TraceRecordContentsType.GeneratedType)
            {
                GenTypeId = (TracePrintGenerated.KerDefinesGeneratedTypes)(GD.ContentsTypeId);
            }
            FormatInfo = TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs);
            TraceAddress = GD.TraceAddress;
         }
         
    }
}
