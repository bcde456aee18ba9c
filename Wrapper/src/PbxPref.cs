/*
 * Keeps the Pbx-named settings types and converts them to and from the generic device types, field
 * by field. PbxGroup, Pbx and PbxConnection mirror DeviceGroupPref, DevicePref and
 * DeviceConnection. The group converters recurse through subgroups and call the device converters,
 * which in turn convert each connection. Trace values cross between PbxTrace and DeviceTrace by
 * their numeric value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Wrapper
{
    [Serializable]
    public class PbxGroup : DeviceGroupPrefBase
    {
        public List<PbxGroup> m_PbxGroups;

        public List<Pbx> m_Pbxs;

        public PbxGroup()
            : base()
        {
            m_PbxGroups = new List<PbxGroup>();
            m_Pbxs = new List<Pbx>();
        }

        /// <summary>
        /// Builds a new DeviceGroupPref tree by converting subgroups depth-first in list order, so
        /// the result keeps the original nesting and ordering.
        /// </summary>
        internal static DeviceGroupPref FromPbxGroup(PbxGroup old)
        {
            DeviceGroupPref temp = new DeviceGroupPref();
            temp.m_Name = old.m_Name;
            temp.m_Expanded = old.m_Expanded;

            foreach (var pbxGroup in old.m_PbxGroups)
                temp.m_DeviceGroups.Add(FromPbxGroup(pbxGroup));
            foreach (var pbx in old.m_Pbxs)
                temp.m_Devices.Add(Pbx.FromPbx(pbx));

            return temp;
        }

        /// <summary>
        /// Inverse of FromPbxGroup, walking m_DeviceGroups and m_Devices with the same recursion.
        /// </summary>
        internal static PbxGroup ToPbxGroup(DeviceGroupPref old)
        {
            PbxGroup temp = new PbxGroup();
            temp.m_Name = old.m_Name;
            temp.m_Expanded = old.m_Expanded;

            foreach (var pbxGroup in old.m_DeviceGroups)
                temp.m_PbxGroups.Add(ToPbxGroup(pbxGroup));
            foreach (var pbx in old.m_Devices)
                temp.m_Pbxs.Add(Pbx.ToPbx(pbx));

            return temp;
        }
    }

    [Serializable]
    public class Pbx : DevicePrefBase
    {
        public List<PbxConnection> m_Connections;

        public Pbx()
            : base()
        {
            m_Connections = new List<PbxConnection>();
        }

        /// <summary>
        /// Copies each DevicePrefBase field onto a fresh DevicePref, replacing the constructor
        /// defaults, then converts each connection in order.
        /// </summary>
        public static DevicePref FromPbx(Pbx old)
        {
            DevicePref temp = new DevicePref();
            temp.m_AutoSave = old.m_AutoSave;
            temp.m_AutoSaveDeletePeriod = old.m_AutoSaveDeletePeriod;
            temp.m_AutoSavePeriod = old.m_AutoSavePeriod;
            temp.m_AutoSync = old.m_AutoSync;
            temp.m_Expanded = old.m_Expanded;
            temp.m_Name = old.m_Name;
            temp.m_Storage = old.m_Storage;

            foreach (var con in old.m_Connections)
                temp.m_Connections.Add(PbxConnection.FromConnection(con));

            return temp;
        }

        public static Pbx ToPbx(DevicePref old)
        {
            Pbx temp = new Pbx();
            temp.m_AutoSave = old.m_AutoSave;
            temp.m_AutoSaveDeletePeriod = old.m_AutoSaveDeletePeriod;
            temp.m_AutoSavePeriod = old.m_AutoSavePeriod;
            temp.m_AutoSync = old.m_AutoSync;
            temp.m_Expanded = old.m_Expanded;
            temp.m_Name = old.m_Name;
            temp.m_Storage = old.m_Storage;

            foreach (var con in old.m_Connections)
                temp.m_Connections.Add(PbxConnection.ToConnection(con));

            return temp;
        }
    }

    [Serializable]
    public class PbxConnection : DeviceConnectionBase
    {
        [XmlAttribute]
        public PbxTrace m_Trace;

        public PbxConnection()
            : base()
        {
            m_Trace = PbxTrace.New;
        }

        /// <summary>
        /// m_Config is assigned by reference, so the new connection shares the source's byte array,
        /// and changing its contents affects both objects.
        /// </summary>
        internal static PbxConnection ToConnection(DeviceConnection old)
        {
            PbxConnection temp = new PbxConnection();
            temp.m_Address = old.m_Address;
            temp.m_AutoLogin = old.m_AutoLogin;
            temp.m_Config = old.m_Config;
            temp.m_Device = old.m_Device;
            temp.m_Mode = old.m_Mode;
            temp.m_Name = old.m_Name;
            temp.m_Password = old.m_Password;
            temp.m_Port = old.m_Port;
            temp.m_TryAgain = old.m_TryAgain;
            temp.m_TryAgainTimeout = old.m_TryAgainTimeout;
            temp.m_UsePassw = old.m_UsePassw;
            temp.m_Username = old.m_Username;

            // The enum is cast through int, so each trace value maps to the member with the same
            // number. For example, a DeviceTrace with value 2 becomes PbxTrace value 2, even if no
            // PbxTrace member has that value.
            int trace = (int)old.m_Trace;
            temp.m_Trace = (PbxTrace)trace;
            
            return temp;
        }

        internal static DeviceConnection FromConnection(PbxConnection old)
        {
            DeviceConnection temp = new DeviceConnection();
            temp.m_Address = old.m_Address;
            temp.m_AutoLogin = old.m_AutoLogin;
            temp.m_Config = old.m_Config;
            temp.m_Device = old.m_Device;
            temp.m_Mode = old.m_Mode;
            temp.m_Name = old.m_Name;
            temp.m_Password = old.m_Password;
            temp.m_Port = old.m_Port;
            temp.m_TryAgain = old.m_TryAgain;
            temp.m_TryAgainTimeout = old.m_TryAgainTimeout;
            temp.m_UsePassw = old.m_UsePassw;
            temp.m_Username = old.m_Username;

            // The same numeric mapping, in the other direction.
            int trace = (int)old.m_Trace;
            temp.m_Trace = (DeviceTrace)trace;

            return temp;
        }
    }
}
