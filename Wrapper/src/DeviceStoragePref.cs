/*
 * Holds the display options for device storage, plus a flat, XML-serialized table of version
 * strings with one entry per device, keyed by the device's name and storage pair. Lookups scan the
 * list linearly and compare both keys. Getters return an empty string when no entry matches.
 * Setters update the first matching entry, or append a new entry with the other version left
 * empty. Removal by group walks the whole group tree, so every device under the group loses its
 * first matching entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Wrapper
{
    [Serializable]
    public class DeviceStoragePref
    {
        [XmlAttribute]
        public bool m_ShowVersions;

        [XmlAttribute]
        public bool m_ShowPasswords;

        public DeviceStoragePref()
        {
            m_ShowVersions = true;
            m_ShowPasswords = false;
        }
    }
    [Serializable]
    public class DeviceStorageVersionsPref
    {

        public List<DeviceVersionsPref> m_DeviceVersionsPref;

        public DeviceStorageVersionsPref()
        {
            m_DeviceVersionsPref = new List<DeviceVersionsPref>();
        }

        public bool Contains(DeviceVersionsPref ver)
        {
            return Get(ver) != null;
        }

        /// <summary>
        /// Matches on the probe's m_Name and m_Storage rather than on reference, so any
        /// DeviceVersionsPref with the same keys finds the stored entry. Returns null when nothing
        /// matches.
        /// </summary>
        public DeviceVersionsPref Get(DeviceVersionsPref ver)
        {
            foreach (var sver in m_DeviceVersionsPref)
                if (sver.m_Name == ver.m_Name && ver.m_Storage == sver.m_Storage)
                    return sver;
            return null;
        }

        public DeviceVersionsPref GetVersionPref(DevicePrefBase pref)
        {
            foreach (var ver in m_DeviceVersionsPref)
                if (ver.m_Name == pref.m_Name && ver.m_Storage == pref.m_Storage)
                    return ver;
            return null;
        }

        /// <summary>
        /// Returns an empty string for a device with no entry, so callers cannot tell a missing
        /// entry from a stored empty version.
        /// </summary>
        public string GetConnectionVersion(DevicePrefBase pref)
        {
            foreach (var ver in m_DeviceVersionsPref)
                if (ver.m_Name == pref.m_Name && ver.m_Storage == pref.m_Storage)
                    return ver.m_ConVersion;
            return "";
        }

        public string GetDbVersion(DevicePrefBase pref)
        {
            foreach (var ver in m_DeviceVersionsPref)
                if (ver.m_Name == pref.m_Name && ver.m_Storage == pref.m_Storage)
                    return ver.m_DbVersion;
            return "";
        }

        /// <summary>
        /// Example: for a device named A in storage S with no entry, SetConnectionVersion(pref,
        /// "2") appends (A, S, dbVer "", conVer "2"). A later SetDbVersion(pref, "5") finds that
        /// entry and sets only its database version.
        /// </summary>
        public void SetConnectionVersion(DevicePrefBase pref, string version)
        {
            foreach (var ver in m_DeviceVersionsPref)
                if (ver.m_Name == pref.m_Name && ver.m_Storage == pref.m_Storage)
                {
                    ver.m_ConVersion = version;
                    return;
                }
            // The constructor takes the database version before the connection version, which is
            // why the empty string comes first here.
            m_DeviceVersionsPref.Add(new DeviceVersionsPref(pref.m_Name, pref.m_Storage, "", version));
        }

        public void SetDbVersion(DevicePrefBase pref, string version)
        {
            foreach (var ver in m_DeviceVersionsPref)
                if (ver.m_Name == pref.m_Name && ver.m_Storage == pref.m_Storage)
                {
                    ver.m_DbVersion = version;
                    return;
                }
            m_DeviceVersionsPref.Add(new DeviceVersionsPref(pref.m_Name, pref.m_Storage, version, ""));
        }

        public void Remove(DevicePref pref)
        {
            for (int i = 0; i < m_DeviceVersionsPref.Count; i++)
            {
                DeviceVersionsPref sdevicePref = m_DeviceVersionsPref[i];
                if (sdevicePref.m_Name == pref.m_Name && sdevicePref.m_Storage == pref.m_Storage)
                {
                    m_DeviceVersionsPref.Remove(sdevicePref);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the entry of each direct device, then recurses into the subgroups, so nested
        /// devices are covered too.
        /// </summary>
        public void Remove(DeviceGroupPref group)
        {
            foreach (DevicePref pref in group.m_Devices)
                Remove(pref);
            if (group.m_DeviceGroups != null)
                foreach (DeviceGroupPref subGroup in group.m_DeviceGroups)
                    Remove(subGroup);
        }

    }

    [Serializable]
    public class DeviceVersionsPref
    {
        [XmlAttribute]
        public string m_Name;
        [XmlAttribute]
        public string m_Storage;
        [XmlAttribute]
        public string m_ConVersion;
        [XmlAttribute]
        public string m_DbVersion;   

        public DeviceVersionsPref()
        {
            m_Name = "";
            m_Storage = "";
            m_ConVersion = "";
            m_DbVersion = "";
        }

        public DeviceVersionsPref(string name, string storage, string dbVer, string conVer)
        {
            m_Name = name;
            m_Storage = storage;
            m_ConVersion = conVer;
            m_DbVersion = dbVer;
        }
    }
}
