/*
 * Defines the XML-serialized settings records for a device and for its connections. DevicePrefBase
 * holds the per-device options, and DevicePref adds a list of DeviceConnection entries.
 * DeviceConnectionBase and DeviceConnection hold each connection's endpoint, login and trace
 * options. Fields marked XmlAttribute are written as XML attributes, while the connection list is
 * written as child elements. Version strings are not stored on the device record itself: its
 * version getters and setters hand the record to DeviceStorage.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Wrapper
{
    [Serializable]
    public class DevicePrefBase
    {
        [XmlAttribute]
        public string m_Name;

        [XmlAttribute]
        public bool m_Expanded;

        [XmlAttribute]
        public string m_Storage;

        [XmlAttribute]
        public bool m_AutoSave;

        [XmlAttribute]
        public int m_AutoSavePeriod;

        [XmlAttribute]
        public int m_AutoSaveDeletePeriod;

        [XmlAttribute]
        public bool m_AutoSync;

        /// <summary>
        /// These defaults apply to newly created records. When XmlSerializer reads a record,
        /// attributes present in the XML overwrite them, and absent attributes keep these values.
        /// </summary>
        public DevicePrefBase()
        {
            m_AutoSavePeriod = 168;
            m_AutoSaveDeletePeriod = 31;
            m_AutoSync = false;
            m_AutoSave = true;
        }

        /// <summary>
        /// Two records are equal when they have the same runtime type and the same m_Name, and all
        /// other settings are ignored. A DevicePref and a Pbx with the same name are therefore not
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            return m_Name == ((DevicePrefBase)obj).m_Name;
        }

        /// <summary>
        /// Hashes only m_Name, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return m_Name.GetHashCode();
        }

        /// <summary>
        /// Version setters and getters are delegated to DeviceStorage, with this record passed as
        /// the key.
        /// </summary>
        public void SetLastConnectionVersion(string ver) { DeviceStorage.SetConnectionVersion(this, ver); }
        public void SetLastDbVersion(string ver) { DeviceStorage.SetDbVersion(this, ver); }

        public string GetLastConnectionVersion() { return DeviceStorage.GetConnectionVersion(this); }
        public string GetLastDbVersion() { return DeviceStorage.GetDbVersion(this); }
    }

    [Serializable]
    public class DevicePref : DevicePrefBase
    {
        public List<DeviceConnection> m_Connections;

        public DevicePref()
            : base()
        {
            m_Connections = new List<DeviceConnection>();
        }
    }

    [Serializable]
    public class DeviceConnectionBase
    {
        [XmlAttribute]
        public string m_Name;

        [XmlAttribute]
        public string m_Device;

        [XmlAttribute]
        public string m_Address;

        [XmlAttribute]
        public int m_Port;

        [XmlAttribute]
        public byte[] m_Config;

        [XmlAttribute]
        public DbMode m_Mode;

        [XmlAttribute]
        public DbMode m_AutoLogin;

        [XmlAttribute]
        public bool m_TryAgain;

        [XmlAttribute]
        public UInt32 m_TryAgainTimeout;

        [XmlAttribute]
        public bool m_UsePassw;

        [XmlAttribute]
        public string m_Username;

        [XmlAttribute]
        public string m_Password;

        [XmlAttribute]
        public bool m_UseDb;

        /// <summary>
        /// The defaults describe a TCP/IP connection to the local machine on port 6992, with both
        /// m_Mode and m_AutoLogin set to DbMode.Login.
        /// </summary>
        public DeviceConnectionBase()
        {
            m_Device = "TCP/IP (internet)";
            m_Address = "127.0.0.1";
            m_Port = 6992;
            m_Mode = DbMode.Login;
            m_AutoLogin = DbMode.Login;
            m_UseDb = true;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    [Serializable]
    public class DeviceConnection : DeviceConnectionBase
    {
        [XmlAttribute]
        public DeviceTrace m_Trace;

        public DeviceConnection()
            : base()
        {
            m_Trace = DeviceTrace.New;
        }
    }
}
