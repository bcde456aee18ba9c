/*
 * Window hosting the settings control: Initialize forwards to the control, the window's texts are
 * reapplied on each language change, and the window closes when the control reports Ok.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonUtils;
using ZenvoFen.VirtualSoundCard.Settings;

namespace ZenvoFen.VirtualSoundCard.Settings
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
        }

        private void National_OnLanguageChanged(string lang_id)
        {
            WpfNational.SetTexts(this);
        }

        public void Initialize()
        {
            settingsControl.Initialize();
        }

        /// <summary>
        /// The control raises Ok only after its settings have been saved.
        /// </summary>
        private void settingsControl_Ok(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
