/*
 * The view model for the settings panel: the playback devices, the selected device, its line
 * volume, the delay, the language text and an IsChanged flag. Each setter marks IsChanged and
 * raises PropertyChanged, and changing LineVolume also writes into the selected device. Initialize
 * loads the devices, the delay and the user's saved device directly into the fields. Loading
 * therefore raises no notifications and leaves IsChanged false.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CommonUtils;
using ZenvoFen.VirtualSoundCard.Tables;


namespace ZenvoFen.VirtualSoundCard.Settings
{
    public class SettingsData : ANotifyPropertyChanged
    {
        private string m_selecteLanguage = string.Empty;
        private ObservableCollection<PlaybackDevice> _devices;
        private PlaybackDevice _selectedDevice;
        private decimal _lineVolume;
        private decimal _delay;
        private bool _isChanged;
        
        /// <summary>
        /// A null assignment is ignored, so the list can be replaced but never set to null through
        /// this property.
        /// </summary>
        public ObservableCollection<PlaybackDevice> Devices 
        {
            get { return _devices; }
            set
            {
                if (value != null)
                {
                    _devices = value;
                    OnPropertyChanged("Devices");
                }
            }
        }

        /// <summary>
        /// Null is ignored. Selecting a device copies its Volume into LineVolume; e.g. with
        /// LineVolume at 30, picking a device at 50 sets LineVolume to 50 and writes 50 back into
        /// that device. IsChanged is set even when the same device is picked again.
        /// </summary>
        public PlaybackDevice SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                if (value != null)
                {
                    _selectedDevice = value;
                    IsChanged = true;
                    LineVolume = _selectedDevice.Volume;
                    OnPropertyChanged("SelectedDevice");
                }
            }
        }

        public decimal LineVolume
        {
            get { return _lineVolume; }
            set
            {
                if (value != _lineVolume)
                {
                    _lineVolume = value;
                    IsChanged = true;
                    // Keeps the selected device's Volume equal to LineVolume, because the save
                    // reads the volume from SelectedDevice.Volume.
                    if (_selectedDevice != null)
                        _selectedDevice.Volume = _lineVolume;
                    OnPropertyChanged("LineVolume");                   
                }
            }
        }

        public decimal Delay
        {
            get { return _delay; }
            set
            {
                if (value != _delay)
                {
                    _delay = value;
                    IsChanged = true;
                    OnPropertyChanged("Delay");
                }
            }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (value != _isChanged)
                {
                    _isChanged = value;
                    OnPropertyChanged("IsChanged");
                }
            }
        }

        /// <summary>
        /// Sets the language text without marking IsChanged; the panel uses this when showing the
        /// current language during initialization.
        /// </summary>
        public void InitializeLanguage(string language)
        {
            m_selecteLanguage = language;
            OnPropertyChanged("SelectedLanguage");
        }

        public void Initialize()
        {
            _devices = new ObservableCollection<PlaybackDevice>(ApiMain.Instance.PlaybackDevices);
            _delay = ApiMain.Instance.GetSessionPanelDelay();
            // If no device matches the saved PlaybackId, SelectedDevice stays null and LineVolume
            // keeps its previous value, which is 0 for a new object.
            _selectedDevice = _devices.Where(x => x.Id == MainWindow.m_userPrefHandler.ActUser.PlaybackId).FirstOrDefault();
            if (_selectedDevice != null)
            {
                _lineVolume = _selectedDevice.Volume;
            }
        }

        public string SelectedLanguage
        {
            get { return m_selecteLanguage; }
            set
            {
                if (value != m_selecteLanguage)
                {
                    m_selecteLanguage = value;
                    IsChanged = true;
                    OnPropertyChanged("SelectedLanguage");
                }
            }
        }

        /// <summary>
        /// Reads Devices.Count, so Initialize must have run first.
        /// </summary>
        public bool HasDevice { get { return Devices.Count > 0; } }          
     }
}
