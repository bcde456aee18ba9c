// Stand-in for the native device layer's main interface (WrapperExternal of the native library, not in
// the repository): an in-process device read from stubs/device.xml (its links, address, port, version
// and users). Calls queue events; Process() delivers them one by one as WrapperMain reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace Wrapper
{
    public static class WrapperExternal
    {
        public static EExternalMainEvent m_Event;
        public static EExternalInfo m_Info;
        public static int m_Rights;
        public static string m_PeerVersion;
        public static bool m_StartDb;
        public static int m_BytesRead;
        public static List<Device> m_Devices = new List<Device>();

        /// <summary>The stand-in device (root of device.xml).</summary>
        internal static XmlElement m_Device;
        /// <summary>Id of the open connection, 0 if none; m_Online once the device let it in.</summary>
        internal static int m_Connection;
        internal static bool m_Online;
        /// <summary>The open connection asked for the device's trace.</summary>
        private static bool m_Trace;

        private const string m_Version = "1.0.0.0.0";
        private static int m_LastConnection;
        private static Queue<KeyValuePair<int, Action>> m_Queue = new Queue<KeyValuePair<int, Action>>();
        private static readonly byte[] m_Key = { 0x57, 0x72, 0x61, 0x70, 0x70, 0x65, 0x72, 0x45, 0x78, 0x74, 0x65, 0x72, 0x6E, 0x61, 0x6C, 0x31 };

        public static void Init(string path, string startParam)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Path.GetDirectoryName(typeof(WrapperExternal).Assembly.Location), "stubs", "device.xml"));
            m_Device = doc.DocumentElement;
            m_Devices.Clear();
            foreach (XmlElement link in m_Device.SelectNodes("Link"))
                m_Devices.Add(new Device(m_Devices.Count, link.GetAttribute("Name"), (EDeviceType)Enum.Parse(typeof(EDeviceType), link.GetAttribute("Type"))));
        }

        public static void InitDone()
        {
            Post(() => m_Event = EExternalMainEvent.Ready);
        }

        /// <summary>
        /// Queues an event of the open connection (or of none); raise sets the fields the event carries.
        /// </summary>
        internal static void Post(Action raise)
        {
            m_Queue.Enqueue(new KeyValuePair<int, Action>(m_Connection, raise));
        }

        /// <summary>
        /// Resets the event fields of all layers, then delivers one queued event; false if none is queued.
        /// </summary>
        public static bool Process()
        {
            m_Event = EExternalMainEvent.None;
            DbExternal.m_Event = EDbEvent.None;
            StatExternal.m_Event = EStatExternalEvent.None;
            Trace.TraceExternal.m_HasTrace = false;
            if (m_Queue.Count == 0) return false;
            m_Queue.Dequeue().Value();
            return true;
        }

        /// <summary>
        /// Opens the link to the device: the device's own address and port over a TCP link, else a link error.
        /// </summary>
        public static void StartCommunication(StartParam sp)
        {
            StopCommunication();
            m_BytesRead = 0;
            string address = sp.Address == "localhost" ? "127.0.0.1" : sp.Address;
            if (sp.Device.Type != EDeviceType.Tcp || address != m_Device.GetAttribute("Address") || sp.Port.ToString() != m_Device.GetAttribute("Port"))
            {
                Post(() => { m_Event = EExternalMainEvent.Info; m_Info = EExternalInfo.DataLayerErrorUnspecified; });
                return;
            }
            m_Connection = ++m_LastConnection;
            m_Trace = sp.WantTrace;
            if (m_Trace)
                ExternalEntryPoints.WTraceText("Connection " + m_Connection + " from " + address);
            Post(() => { m_Event = EExternalMainEvent.Info; m_Info = EExternalInfo.DataLayerActive; m_PeerVersion = m_Device.GetAttribute("Version"); });
            Post(() => m_Event = EExternalMainEvent.Authentication);
        }

        /// <summary>
        /// Closes the link; the events it still had queued are dropped.
        /// </summary>
        public static void StopCommunication()
        {
            if (m_Connection != 0)
                m_Queue = new Queue<KeyValuePair<int, Action>>(m_Queue.Where(ev => ev.Key != m_Connection));
            m_Connection = 0;
            m_Online = false;
            CtiWrapper.m_Hooks.Clear();
        }

        /// <summary>
        /// The device checks the user against its users: Connect with the user's rights, else Authentication again.
        /// </summary>
        public static void Authentize(string user, string password)
        {
            if (m_Connection == 0) return;
            m_BytesRead += (user ?? "").Length + (password ?? "").Length;
            XmlElement found = m_Device.SelectNodes("User").Cast<XmlElement>().FirstOrDefault(u => u.GetAttribute("Name") == user && u.GetAttribute("Password") == password);
            if (m_Trace)
                ExternalEntryPoints.WTraceText("User " + user + (found == null ? " refused" : " logged in"));
            if (found == null)
            {
                Post(() => m_Event = EExternalMainEvent.Authentication);
                return;
            }
            m_Online = true;
            Post(() => { m_Event = EExternalMainEvent.Connect; m_Rights = int.Parse(found.GetAttribute("Rights")); m_StartDb = true; });
            if (m_Trace)
                Post(() => Trace.TraceExternal.GetResult(2));
        }

        /// <summary>
        /// The device closes the connection (e.g. on reboot): Disconnect.
        /// </summary>
        internal static void Close()
        {
            StopCommunication();
            Post(() => m_Event = EExternalMainEvent.Disconnect);
        }

        public static string GetVersion()
        {
            return m_Version + " " + File.GetLastWriteTime(typeof(WrapperExternal).Assembly.Location).ToString("yyyy-MM-dd");
        }

        public static string GetVersionWithoutDate()
        {
            return m_Version;
        }

        public static byte[] DataEncode(byte[] data)
        {
            return Crypt(data, true);
        }

        public static byte[] DataDecode(byte[] data)
        {
            return Crypt(data, false);
        }

        private static byte[] Crypt(byte[] data, bool encode)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            using (ICryptoTransform t = encode ? aes.CreateEncryptor(m_Key, m_Key) : aes.CreateDecryptor(m_Key, m_Key))
                return t.TransformFinalBlock(data, 0, data.Length);
        }
    }
}
