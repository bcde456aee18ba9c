/*
 * Loads the texts of several languages from one XML file into m_Languages, keeps one active
 * language and looks texts up by key in it, falling back to the key itself. SetTexts walks a
 * WinForms control tree and remembers each control's first Text as its key. When it runs again
 * after a language switch, it therefore translates from the key and not from text that is already
 * translated. LoadLanguages must run before any lookup can find text, and SwitchLanguage raises
 * OnLanguageChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

namespace CommonUtils
{
    /// <summary>
    /// One language of the language file.
    /// </summary>
    public class NationalItem
    {
        public string Id;
        public string Name;
        public Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Texts by id in the languages of a language file:
    /// &lt;Languages&gt;&lt;Language Id="En" Name="English"&gt;&lt;Text Id="KEY"&gt;text&lt;/Text&gt;...&lt;/Language&gt;...&lt;/Languages&gt;
    /// </summary>
    public static class National
    {
        public delegate void LanguageChanged(string langId);
        public static event LanguageChanged OnLanguageChanged;

        public static List<NationalItem> m_Languages = new List<NationalItem>();
        public static bool m_ChangingList = false;

        /// <summary>
        /// The active language. It is null when no file was loaded or the file had no Language
        /// element, and then every lookup returns the key.
        /// </summary>
        private static NationalItem m_Act = null;
        /// <summary>
        /// A weak table: a stored key does not keep its control alive.
        /// </summary>
        private static ConditionalWeakTable<Control, string> m_Keys = new ConditionalWeakTable<Control, string>();

        public static string TwoLetterISOLanguageName
        {
            get { return m_Act == null ? null : m_Act.Id; }
        }

        public static void LoadLanguages(string path)
        {
            m_Languages.Clear();
            m_Act = null;
            // A missing file leaves no languages and no active one, and raises no error.
            if (!File.Exists(path)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement lang in doc.DocumentElement.SelectNodes("Language"))
            {
                NationalItem item = new NationalItem();
                item.Id = lang.GetAttribute("Id");
                item.Name = lang.GetAttribute("Name");
                foreach (XmlElement text in lang.SelectNodes("Text"))
                    item.m_Texts[text.GetAttribute("Id")] = text.InnerText;
                m_Languages.Add(item);
            }
            // The file's first language is active until SwitchLanguage picks another.
            if (m_Languages.Count > 0) m_Act = m_Languages[0];
        }

        public static void SwitchLanguage(string langId)
        {
            NationalItem item = m_Languages.Find(l => l.Id == langId);
            // An unknown id falls back to the first language, and the event is raised even when
            // the language stays the same.
            if (item == null && m_Languages.Count > 0) item = m_Languages[0];
            m_Act = item;
            if (OnLanguageChanged != null) OnLanguageChanged(TwoLetterISOLanguageName);
        }

        public static bool TextExists(string key)
        {
            return key != null && m_Act != null && m_Act.m_Texts.ContainsKey(key);
        }

        public static string GetText(string key)
        {
            // A missing key comes back unchanged; for example, GetText("X") gives "X" when the
            // active language has no entry for X.
            return TextExists(key) ? m_Act.m_Texts[key] : key;
        }

        /// <summary>
        /// Translates the texts of a control tree; a control's first text is its key.
        /// </summary>
        public static void SetTexts(Control control)
        {
            if (control == null) return;
            string key;
            if (!m_Keys.TryGetValue(control, out key))
            {
                key = control.Text;
                m_Keys.Add(control, key);
            }
            if (TextExists(key)) control.Text = GetText(key);
            foreach (Control child in control.Controls)
                SetTexts(child);
        }

        /// <summary>
        /// The language the installer chose: file "PostInstallationLanguage" in the config dir, read once.
        /// </summary>
        public static bool GetPostInstallationLanguage(AppStorage appStorage, out string langId)
        {
            langId = null;
            string path = appStorage.GetConfigFilePath("PostInstallationLanguage");
            if (!File.Exists(path)) return false;
            // The file is deleted after reading, so only the first call after installation can
            // return true. A file holding only whitespace gives false with an empty langId.
            langId = File.ReadAllText(path).Trim();
            File.Delete(path);
            return langId.Length > 0;
        }
    }
}
