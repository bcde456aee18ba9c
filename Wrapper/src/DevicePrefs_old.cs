/*
 * Defines an XML-serialized tree of named device groups. Each DeviceGroupPref holds nested
 * subgroups and DevicePref entries, and two groups compare equal by runtime type and name alone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Wrapper
{
    [Serializable]
    public class DeviceGroupPrefBase
    {
        [XmlAttribute]
        public string m_Name;

        [XmlAttribute]
        public bool m_Expanded;

        public DeviceGroupPrefBase()
        {
            // Starting with an empty name rather than null lets GetHashCode work on a freshly
            // built group.
            m_Name = "";
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            return m_Name == ((DeviceGroupPrefBase)obj).m_Name;
        }

        public override int GetHashCode()
        {
            return m_Name.GetHashCode();
        }
    }

    [Serializable]
    public class DeviceGroupPref : DeviceGroupPrefBase
    {
        /// <summary>
        /// Subgroups nest recursively, to any depth.
        /// </summary>
        public List<DeviceGroupPref> m_DeviceGroups;

        public List<DevicePref> m_Devices;

        public DeviceGroupPref()
            : base()
        {
            m_DeviceGroups = new List<DeviceGroupPref>();
            m_Devices = new List<DevicePref>();
        }
    }
}
