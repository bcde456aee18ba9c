/*
 * Keeps device settings in two static objects, one for the device group and one for per-device
 * versions. LoadSettings reads them from files in the application's config directory and
 * SaveSettings writes them back. The version accessors change only the in-memory versions object,
 * so their changes last only after SaveSettings.
 */
using System;
using System.IO;
using System.Text;
using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// The device list and the devices' last versions, stored as XML in the config dir.
    /// </summary>
    public static class DeviceStorage
    {
        /// <summary>
        /// Bare file names, resolved through GetConfigFilePath on each load and save.
        /// </summary>
        public static string m_DevicesFileName = "Devices.xml";
        public static string m_DevicesVersionsFileName = "DevicesVersions.xml";

        public static DeviceGroupPref m_MainDeviceGroup = new DeviceGroupPref();
        public static DeviceStorageVersionsPref m_DeviceStorageVersionsPref = new DeviceStorageVersionsPref();

        public static void LoadSettings()
        {
            Serializer.Deserialize(WrapperMain.m_AppStorage.GetConfigFilePath(m_DevicesFileName), ref m_MainDeviceGroup);
            Serializer.Deserialize(WrapperMain.m_AppStorage.GetConfigFilePath(m_DevicesVersionsFileName), ref m_DeviceStorageVersionsPref);
        }

        public static void SaveSettings()
        {
            Serializer.Serialize(WrapperMain.m_AppStorage.GetConfigFilePath(m_DevicesFileName), m_MainDeviceGroup);
            Serializer.Serialize(WrapperMain.m_AppStorage.GetConfigFilePath(m_DevicesVersionsFileName), m_DeviceStorageVersionsPref);
        }

        /// <summary>
        /// A stored password: encoded by the device layer, as base64.
        /// </summary>
        public static string EncryptString(string text)
        {
            // Null and empty text both encode to "", so decoding never gives back null. Any other
            // text becomes UTF-8 bytes, then passes through WrapperExternal.DataEncode, then
            // base64.
            if (string.IsNullOrEmpty(text)) return "";
            return Convert.ToBase64String(WrapperExternal.DataEncode(Encoding.UTF8.GetBytes(text)));
        }

        public static string DecryptString(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            // Input that is not valid base64 makes Convert.FromBase64String throw a
            // FormatException.
            return Encoding.UTF8.GetString(WrapperExternal.DataDecode(Convert.FromBase64String(text)));
        }

        public static void SetConnectionVersion(DevicePrefBase pref, string version) { m_DeviceStorageVersionsPref.SetConnectionVersion(pref, version); }
        public static void SetDbVersion(DevicePrefBase pref, string version) { m_DeviceStorageVersionsPref.SetDbVersion(pref, version); }
        public static string GetConnectionVersion(DevicePrefBase pref) { return m_DeviceStorageVersionsPref.GetConnectionVersion(pref); }
        public static string GetDbVersion(DevicePrefBase pref) { return m_DeviceStorageVersionsPref.GetDbVersion(pref); }
    }
}
