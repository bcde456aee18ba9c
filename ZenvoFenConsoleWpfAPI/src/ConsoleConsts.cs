/*
 * Holds the untitled label and the console preference file name.
 */
namespace ZenvoFenConsoleWpfAPI
{
	public static class ConsoleConsts
	{
		public static readonly string Untitled = "Untitled";
		public static readonly string UserPref = "ConsolePref.xml";
	}
}
