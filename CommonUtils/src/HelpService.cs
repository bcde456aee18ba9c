using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace CommonUtils
{
    /// <summary>
    /// Help page of one view (an entry of Hix.ml): the view's key and its page in Help\&lt;lang&gt;\.
    /// </summary>
    public class HelpConfig
    {
        public string m_View;
        public string m_HelpFile;
    }

    /// <summary>
    /// Opens help pages, given relative to the program's folder, in the system's viewer
    /// (on Unix through xdg-open: Mono's shell execution does not hand documents to it).
    /// </summary>
    public static class HelpService
    {
        public static void ShowHelp(string helpFile)
        {
            // Resolved against the program's folder, not the current directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, helpFile);
            // The path is quoted so that spaces keep it a single argument to xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + path + "\"");
            else
                Process.Start(path);
        }

        public static void ActHelp(List<HelpConfig> helps, string sender, string lang)
        {
            // The first entry whose view matches the sender wins. No match opens nothing. The lang
            // value is used as a folder name.
            foreach (HelpConfig help in helps)
            {
                if (help.m_View == sender)
                {
                    ShowHelp(Path.Combine("Help", lang, help.m_HelpFile));
                    return;
                }
            }
        }
    }
}
