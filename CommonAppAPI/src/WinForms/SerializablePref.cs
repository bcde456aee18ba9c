/*
 * Holds a list of DbSerializableConfig entries, created empty by the constructor, in a class
 * marked for serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Wrapper;
using WinFormApp;
using Form = System.Windows.Forms.Form;

namespace CommonAppAPI.WinForms
{
    [Serializable]
    public class SerializablePref
    {
        public List<DbSerializableConfig> m_Configs;
        public SerializablePref()
        {
            m_Configs = new List<DbSerializableConfig>();
        }


    }
    
}
