/*
 * Declares login states and the ILogin contract. It has callbacks for authentication failure,
 * device import, init, successful login and exit, plus a generic LoginInfoEvent whose payload is
 * an untyped object. Properties hold the chosen device, its connection and two flags.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security;
using CommonUtils;

namespace Wrapper
{
    public enum LoginState
    {
        None,
        Logouted,
        Logged,
        UnsuccesfullTryToLog
    }

    public interface ILogin
    {
        void AuthenticationFailed();
        void OnDevicesImported();
        void Init();
        void Logged();
        void Exit();
        void LoginInfoEvent(LoginState state, object value);

        DevicePref ChosenDevice { get; set; }
        DeviceConnection ChosenDeviceConnection { get; set; }
        bool ChosenIsOnline { get; set; }
        bool RememberPasswordFromAuth { get; set; }
    }
}
