/*
 * Holds an IE identifier with its contents type and numeric contents-type id, all set together by
 * the constructor.
 */
using System;

using CommonUtils.DefsGen;


namespace TracePrintGenerated
{
	public partial struct IEGeneratedDescriptor
	{
		public KerDefinesIEs Id;
		public CommonUtils.DefsGen.IEContentsType ContentsType;
		public Int32 ContentsTypeId;
		
		/// <summary>
		/// Static, so every descriptor shares this one array; it is null until assigned.
		/// </summary>
		public static System.ValueType[] Desc;
		public IEGeneratedDescriptor( KerDefinesIEs a_Id, CommonUtils.DefsGen.IEContentsType a_ContentsType, Int32 a_ContentsTypeId)
		{
			Id = a_Id;
			ContentsType = a_ContentsType;
			ContentsTypeId = a_ContentsTypeId;
		}
	}
}
