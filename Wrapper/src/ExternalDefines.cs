/*
 * Declares the event categories, main events, info codes, device types and info types exchanged
 * with the external layer. It also declares two sequentially laid out interop structs: a data
 * buffer given as a size plus a pointer, and the parameters that start a connection. Two UI
 * contracts complete the file: IConnecting for a connecting dialog that shows progress and logs
 * typed info lines, and IProgress for a progress window with text, a progress bar, a busy
 * indicator and modal or modeless display.
 */
using System;
using System.Runtime.InteropServices;

namespace Wrapper
{
    public enum EExternalEvent
    {
        /// <summary>
        /// Each category is a distinct single bit from 0x01 through 0x100, so combined values can
        /// be tested with masks.
        /// </summary>
        MainEvent = 0x01,
        TraceEvent = 0x02,
        StatEvent = 0x04,
        DbEvent = 0x08,
        ResourceEvent = 0x10,
	    XmlEvent = 0x20,
        AudioEvent = 0x40,
        SpEvent = 0x80,
        ScannerEvent = 0x100
    }

    public enum EExternalMainEvent
    {
        None,
        Ready,
        Connect,
        Disconnect,
        StartDb,
        Info,
        Authentication,
        Rights
    }

    public enum EExternalInfo
    {
        None,
        Reconnect,
        Done,
        DeviceAllocError,
        DeviceAlloc,
        ModemCannotMakeCall,
        ModemDialing,
        ModemProceeding,
        ModemClearingBusy,
        ModemClearingNoAnswer,
        ModemClearingNoDialTone,
        ModemClearingUnsepcified,
        ModemClearingNormal,
        DataLayerActive,                    // Connection established.
        DataLayerErrorUnspecified,          // Connection closed due to cable removal,
                                            // error from peer or other unspecified error in layer 1.
        MsgBLoginDenied,                    // Trace requested from service but peer or servers prefs
                                            // doesn't providers TraceTime=Acive.
        MsgBInvalidVersion,                 // Version not equal between pc and service.
        MsgBInvalidHeadVersion,             // If PC is old and service is a new version
                                            // Version mismatch we are not allowed to connect any longer.
        MsgBYetBridged,                     // Service is allready connected to a client.
        MsgBErrorUnspecified                // Unspecified rejection from the service.
    }

    public enum EDeviceType
    {
        Tcp,
        Uart,
        Modem,
        Usb
    }

    public enum EInfoType
    {
        Init,
        Info,
        Error,
        PeerVersion,
        Disconnected,
        Status,
        ConType,
        BytesRead,
        TimeRemain
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ExternalData
    {
        public Int32 Size;
        public IntPtr pData;
    }

    /// <summary>
    /// No CharSet is given, so the string Address marshals with the default Ansi setting as a
    /// pointer to a char string. Each bool marshals as a 4-byte BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct ExternalStartParam
    {
        public Int32 DeviceId;
        public string Address;
        public Int32 Port;
        public bool WantTrace;
        public bool TraceFromEnd;
        public bool TryAgain;
        /// <summary>
        /// The unit of TryAgainTimeout is not defined here.
        /// </summary>
        public UInt32 TryAgainTimeout;
    }

    public delegate void OnEventDelegate();

    public interface IConnecting
    {
        void StartDialog(System.Windows.Forms.IWin32Window win);
        void CancelDialog();
        void ShowProgress(int maximum);
        void UpdateProgress(int value);
        /// <summary>
        /// The is_loc flag tells the implementation how to treat the text in str; the interface
        /// does not define that meaning.
        /// </summary>
        void LogInfo(EInfoType type, string str, bool is_loc);
        void TryAgainEnabled(bool enabled);
        void ResetError();
    }

    public interface IProgress
    {
        void SetText(string text, string text_butt, bool progress);
        void SetTextLoc(string text, string text_butt, bool progress);
        void SetProgress(bool visible);
        void SetProgressBarValue(int value);
        void SetProgressBarMaximum(int value);
        void SetBusyIndicatorVisible(bool value);
        int GetProgressBarMaximum();
        int GetProgressBarValue();
        void IncProgressBarValue();
        void SetCancelButtonVisibility(bool value);
        void Hide();
        bool Visible { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        bool ControlBox { get; set; }
        System.Windows.Forms.DialogResult Result { get; set; }
        void SetTexts();
        void SetLocation(int x, int y);
        void Refresh();
        /// <summary>
        /// Show takes an owner form; the two ShowDialog overloads run modally, with or without an
        /// owner, and return a DialogResult.
        /// </summary>
        void Show(CommonUtils.Proxies.CommonForm form);
        System.Windows.Forms.DialogResult ShowDialog(CommonUtils.Proxies.CommonForm form);
        System.Windows.Forms.DialogResult ShowDialog();
    }
}
