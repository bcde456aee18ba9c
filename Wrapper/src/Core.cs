/*
 * Holds a core's address bytes, info record and index; ReadCore passes only Addr and Index to
 * StatExternal.ReadCore.
 */
using System;
using TracePrintGenerated;
using CommonUtils;


namespace Wrapper
{
	public class Core
	{
		public byte[] Addr;
		public StatExternalCoreInfo Info;
		public int Index;

		public void ReadCore ()
		{
			StatExternal.ReadCore (Addr, Index);
		}
	}
}
