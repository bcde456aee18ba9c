/*
 * Same shape as CdriDirInfo: a CdriStorageInfo subtype whose constructor only forwards addr and
 * name.
 */
using System;

namespace Wrapper
{
	public class CdriFileInfo : CdriStorageInfo
	{
		public CdriFileInfo(CdriAddr addr, String name) : base(addr, name)
		{
		}
	}
}
