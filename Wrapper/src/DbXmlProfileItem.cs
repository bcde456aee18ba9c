using System;

namespace Wrapper
{
    /// <summary>
    /// One item in the profile (in Profile() for a description of
    /// profiles).
    /// </summary>
    public class DbXmlProfileItem
    {
        /// <summary>
        /// Name of the item.
        /// </summary>
        public String m_Name;

        /// <summary>
        /// True if the name is a national string (should be internationalized
        /// if shown to the user).
        /// </summary>
        public bool m_IsNational;

        /// <summary>
        /// Node in internal format (for profiles not loaded with DbXml.LoadProfile).
        /// </summary>
        public DbXmlNode m_Node;

        /// <summary>
        /// Profiling-function (for profiles loaded with DbXml.LoadProfile).
        /// </summary>
        public DbXmlFunction m_Func;

        /// <summary>
        /// Format nicely so it looks good in for exampel a ListBox.
        /// </summary>
        /// <returns>Formatted name as string.</returns>
        public override string ToString()
        {
            // ToString is what list controls display, so translation happens here at display time
            // and m_Name keeps the untranslated key; non-national names are shown exactly as
            // stored.
            if (m_IsNational)
                return CommonUtils.National.GetText(m_Name);
            else
                return m_Name;
        }
    }
}
