/*
 * Adds nothing to CdriStorageInfo; its constructor passes addr and name unchanged to the base.
 */
using System;

namespace Wrapper
{
	public class CdriDirInfo : CdriStorageInfo
	{
		public CdriDirInfo(CdriAddr addr, String name) : base(addr, name)
		{
		}
	}
}
