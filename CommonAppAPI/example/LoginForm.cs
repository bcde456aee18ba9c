/*
 * Provides the login window that implements ILogin for the Wrapper. It lists every device
 * connection found in DeviceStorage's group tree, records the user's choice in the Chosen
 * properties and then calls WrapperMain.Login. The Wrapper drives it through Init, Logged, Exit
 * and OnDevicesImported, and through the failure and state callbacks, which write into the info
 * label.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CommonUtils;
using Wrapper;

namespace CommonAppAPIExample
{
    /// <summary>
    /// The program's login: lists the connections of the device preferences; Login hands the chosen one to the Wrapper.
    /// </summary>
    public class LoginForm : Form, ILogin
    {
        internal ListBox m_Connections = new ListBox();
        internal CheckBox m_Online = new CheckBox();
        internal Label m_Info = new Label();
        /// <summary>
        /// Parallel to the list box items: entry i holds the device and connection shown at index
        /// i, so the two must be cleared and filled together.
        /// </summary>
        List<KeyValuePair<DevicePref, DeviceConnection>> m_Choices = new List<KeyValuePair<DevicePref, DeviceConnection>>();

        public LoginForm()
        {
            Text = "Login";
            Button login = new Button();
            login.Text = "Login";
            login.Dock = DockStyle.Bottom;
            login.Click += delegate { Login(); };
            m_Online.Text = "Online";
            m_Online.Dock = DockStyle.Bottom;
            m_Info.Dock = DockStyle.Bottom;
            m_Connections.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { m_Connections, m_Online, m_Info, login });
            AcceptButton = login;
        }

        internal void Login()
        {
            // When nothing is selected, such as with an empty list (SelectedIndex -1), it returns
            // without logging in.
            if (m_Connections.SelectedIndex < 0)
                return;
            ChosenDevice = m_Choices[m_Connections.SelectedIndex].Key;
            ChosenDeviceConnection = m_Choices[m_Connections.SelectedIndex].Value;
            ChosenIsOnline = m_Online.Checked;
            // The choice is stored first, so it is in place when WrapperMain.Login runs.
            WrapperMain.Login();
        }

        /// <summary>
        /// Depth first: a group's subgroups are added before its own devices, and each device adds
        /// one line per connection, for example "Dev - LAN".
        /// </summary>
        void Fill(DeviceGroupPref group)
        {
            foreach (DeviceGroupPref subGroup in group.m_DeviceGroups)
                Fill(subGroup);
            foreach (DevicePref device in group.m_Devices)
                foreach (DeviceConnection connection in device.m_Connections)
                {
                    m_Choices.Add(new KeyValuePair<DevicePref, DeviceConnection>(device, connection));
                    m_Connections.Items.Add(device.m_Name + " - " + connection.m_Name);
                }
        }

        public void OnDevicesImported()
        {
            m_Choices.Clear();
            m_Connections.Items.Clear();
            Fill(DeviceStorage.m_MainDeviceGroup);
            // Selects the first entry so that Enter, through the accept button, can log in without
            // a click.
            if (m_Connections.Items.Count > 0)
                m_Connections.SelectedIndex = 0;
        }

        public void Init()
        {
            OnDevicesImported();
            Show();
        }

        public void Logged()
        {
            Hide();
        }

        public void Exit()
        {
            Close();
        }

        public void AuthenticationFailed()
        {
            m_Info.Text = National.GetText("WRAPPER_AUTH_ERROR_TEXT");
        }

        public void LoginInfoEvent(LoginState state, object value)
        {
            m_Info.Text = state.ToString();
        }

        public DevicePref ChosenDevice { get; set; }
        public DeviceConnection ChosenDeviceConnection { get; set; }
        public bool ChosenIsOnline { get; set; }
        public bool RememberPasswordFromAuth { get; set; }
    }
}
