/*
 * Serializable trace preferences held in public fields; the constructor fills in defaults.
 */
namespace Wrapper.Trace
{
	using System;

	/// <summary>
	/// Trace main preferences
	/// </summary>
	[Serializable]
	public class TraceMainPref
	{
		public bool m_SaveToBin;
		public int m_FilesCount;
		public int m_MaxFileSize;
		public String m_FileDirectory;
		public bool m_FlushAfterConn;
		public int m_MaxMemSize;
		public TraceNumFormat m_NumFormat;
		public TraceThreadNameFormat m_ThreadNameFormat;

		public TraceMainPref()
		{
				m_FilesCount = 100;
				m_MaxFileSize = 20;
				// The current directory is read when the object is constructed, so the default
				// depends on the process working directory at that moment.
				m_FileDirectory = System.IO.Directory.GetCurrentDirectory();
				m_SaveToBin = false;
				m_FlushAfterConn = true;
				m_MaxMemSize = 100;
				m_NumFormat = TraceNumFormat.DontChange;
				m_ThreadNameFormat = TraceThreadNameFormat.CoreNameForNonLocal;
		}
	}
}
