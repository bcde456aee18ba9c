/*
 * Keeps help configurations per language in two parallel lists, where m_HelpNames[i] names the
 * language of m_Helps[i]. It shows help for a topic in the language chosen in the application
 * preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using CommonUtils;
using CommonAppAPI;
using System.IO;

namespace CommonAppAPI
{
    [Serializable]
    public class HelpPref
    {
        public List<List<HelpConfig>> m_Helps;
        public List<string> m_HelpNames;

        public string m_HelpFile;

        public HelpPref()
        {
            m_HelpNames = new List<string>();
            m_Helps = new List<List<HelpConfig>>();
            m_HelpFile = "index.html";
        }
       
       /// <summary>
       /// Uses the sender's ToString text as the help topic; a null sender shows nothing.
       /// </summary>
       public void HelpHandler(Object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            ShowHelp(sender.ToString());
        }
       
       
       public void ShowHelp(string sender)
        {
            string lang = AppMain.m_AppPref.m_Language;
            // Takes the first name equal to the current language; if no name matches, or that
            // index has no configuration list, nothing is shown.
            for (int i = 0; i < m_HelpNames.Count; i++)
            {
                if (lang == m_HelpNames[i])
                {
                    if (i >= m_Helps.Count)
                    {
                        return;
                    }
                    string location = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";
                    HelpService.ActHelp(m_Helps[i], sender, lang);
                    return;
                }
            }

        }
    }
}
