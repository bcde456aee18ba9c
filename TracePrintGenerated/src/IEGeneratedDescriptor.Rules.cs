using System;
using System.Linq;

using CommonUtils.DefsGen;


namespace TracePrintGenerated
{
	public partial struct IEGeneratedDescriptor
	{
		/// <summary>
		/// One descriptor for each IE but MAX, in id order: the text IEs are strings, any other raw.
		/// </summary>
		static IEGeneratedDescriptor()
		{
			// Only these IEs decode as strings; every IE left out of this list is raw.
			KerDefinesIEs[] Strings = { KerDefinesIEs.IE_ZSTR, KerDefinesIEs.CTI_IE_TEXT, KerDefinesIEs.CTI_IE_PRESENCE_TEXT, KerDefinesIEs.SS_IE_STATUS_CONTROL_TEXT,
				KerDefinesIEs.SP_IE_TEXT, KerDefinesIEs.MS_IE_TEXT, KerDefinesIEs.SMTP_IE_PLAIN_TEXT, KerDefinesIEs.IE_LOG_TEXT };
			// The third field is always 0. Desc follows id value order, as Enum.GetValues returns
			// it.
			Desc = Enum.GetValues(typeof(KerDefinesIEs)).Cast<KerDefinesIEs>().Where(Id => Id != KerDefinesIEs.MAX)
				.Select(Id => (ValueType)new IEGeneratedDescriptor(Id, Strings.Contains(Id) ? IEContentsType.String : IEContentsType.Raw, 0)).ToArray();
		}
	}
}
