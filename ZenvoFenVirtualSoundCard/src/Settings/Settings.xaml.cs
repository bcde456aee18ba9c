/*
 * A settings panel bound to a SettingsData object. Initialize creates and binds that object, then
 * selects the entry for the current language. Apply and OK both copy the chosen language, playback
 * device, volume and delay into the active user's preferences, pass the device, volume and delay
 * to LocalHwUtils, switch the language, and clear IsChanged; OK also raises Ok. Initialize must
 * run before either button is used, because the handlers read m_data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenvoFen.VirtualSoundCard.Settings;
using ZenvoFenUtils.LocalHw;
using CommonUtils;

namespace ZenvoFen.VirtualSoundCard.Settings
{
    /// <summary>
    /// An item of SettingsData.Devices; while it is selected, its Volume is overwritten whenever
    /// LineVolume changes.
    /// </summary>
    public class PlaybackDevice
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
        public decimal Volume { get; set; }
    }

    public class PlaybackDeviceLine
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
        public decimal Volume { get; set; }

    }
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class SettingsControl : UserControl
    {
        public event EventHandler Ok;
        /// <summary>
        /// Created in InitializeMembers and also set as DataContext, so the bindings and the button
        /// handlers work on one instance.
        /// </summary>
        private SettingsData m_data;

        public SettingsControl()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            this.InitializeComponent();
            InitializeMembers();
            InitializeLangs();
        }

        /// <summary>
        /// Fills the language box, then looks for the item whose NationalItem Id equals the current
        /// two-letter language, e.g. "en". Its text is shown through InitializeLanguage, which
        /// leaves IsChanged untouched, and that language is switched to; the first match ends the
        /// loop.
        /// </summary>
        private void InitializeLangs()
        {
            WpfNational.FeedComboBox(chbLanguage.Items, false);
            foreach (ComboBoxItem item in chbLanguage.Items)
            {
                if (((NationalItem)item.Tag).Id == National.TwoLetterISOLanguageName)
                {
                    m_data.InitializeLanguage(item.Content.ToString());
                    National.SwitchLanguage(((NationalItem)item.Tag).Id);
                    break;
                }
            }
        }

        private void InitializeMembers()
        {
            m_data = new SettingsData();
            m_data.Initialize();
            DataContext = m_data;
        }

        /// <summary>
        /// IsChanged is cleared only after the save, so it stays false until the next edit.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            UpdateAndSaveSettings();
            m_data.IsChanged = false;
        }

        private void UpdateAndSaveSettings()
        {
            if (chbLanguage.SelectedItem != null)
            {
                var sel_language = chbLanguage.SelectedItem as ComboBoxItem;
                var lang = sel_language.Tag as NationalItem;
                // The stored value is the NationalItem Id, not the text shown in the box.
                MainWindow.m_userPrefHandler.ActUser.LastLanguage = lang.Id;
            }
            if (m_data.SelectedDevice != null)
            {
                MainWindow.m_userPrefHandler.ActUser.PlaybackId = m_data.SelectedDevice.Id;
                MainWindow.m_userPrefHandler.ActUser.PlaybackName = m_data.SelectedDevice.Name;
                MainWindow.m_userPrefHandler.ActUser.PlaybackVolume = m_data.SelectedDevice.Volume;

                LocalHwUtils.UpdatePlaybackDevice("FREE_RIDE", MainWindow.m_userPrefHandler.ActUser.UserId, m_data.SelectedDevice.Id,
                    false, m_data.SelectedDevice.Volume, UpdatePlaybackDeviceDone);
            }

            // Runs whether or not a device is selected, and is given the same
            // UpdatePlaybackDeviceDone as the device update.
            LocalHwUtils.SetSessionPanelDelay(ApiMain.Instance.SessionId, m_data.Delay, UpdatePlaybackDeviceDone);

            SwitchLanguage();
        }

        private void UpdatePlaybackDeviceDone()
        {
            Wrapper.DbMain.CheckSaved(false, false, null);
        }

        /// <summary>
        /// Same save as Apply, then raises Ok so a host such as SettingsWindow can close.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            UpdateAndSaveSettings();
            m_data.IsChanged = false;
            OnOk();
        }

        protected virtual void OnOk()
        {
            if (Ok != null)
                Ok(this, EventArgs.Empty);
        }


        /// <summary>
        /// Both as-casts are checked, so an empty selection or a tag that is not a NationalItem
        /// leaves the language unchanged.
        /// </summary>
        private void SwitchLanguage()
        {
            var sel_language = chbLanguage.SelectedItem as ComboBoxItem;
            if (sel_language == null) return;
            var lang = sel_language.Tag as NationalItem;
            if (lang == null) return;
            National.SwitchLanguage(lang.Id);
        }
    }
}
