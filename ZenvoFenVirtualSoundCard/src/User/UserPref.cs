/*
 * Holds per-user preferences in an XML-serializable class whose constructor sets the defaults,
 * plus a handler that loads and saves one instance as UserPrefs.xml under the config path. Init
 * must run first, to store the AppStorage and create the config directory. InitUserPref then fills
 * ActUser from the file, and SaveUserPref writes it back.
 */
using System;
using System.Xml.Serialization;
using CommonUtils;

namespace ZenvoFen.VirtualSoundCard.User
{
    [Serializable]
    public class UserPref
    {
        private decimal _userId;
        private decimal _playbackId;
        private string _playbackName;
        private decimal _playbackVolume;
        private string _lastLanguage;
        private bool m_firstRun;
        private bool m_canSeeDatabase;

        /// <summary>
        /// A fresh instance has first run set, the database view hidden, language "En" and both ids
        /// at -1.
        /// </summary>
        public UserPref()
        {
            _userId = -1;
            _playbackId = -1;
            _playbackName = "";
            _playbackVolume = 4096;
            _lastLanguage = "En";
            m_firstRun = true;
            m_canSeeDatabase = false;
        }

        public decimal UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public decimal PlaybackId
        {
            get { return _playbackId; }
            set { _playbackId = value; }
        }

        public string PlaybackName
        {
            get { return _playbackName; }
            set { _playbackName = value; }
        }

        public decimal PlaybackVolume
        {
            get { return _playbackVolume; }
            set { _playbackVolume = value; }
        }

        public string LastLanguage
        {
            get { return _lastLanguage; }
            set { _lastLanguage = value; }
        }

        public bool FirstRun
        {
            get { return m_firstRun; }
            set { m_firstRun = value; }
        }

        public bool CanSeeDatabase
        {
            get { return m_canSeeDatabase; }
            set { m_canSeeDatabase = value; }
        }
    }

    
    public class UserPrefHandler
    {

        const string _iniFileName = "UserPrefs.xml";
        AppStorage _appStorage;
        
        /// <summary>
        /// Has no initializer, so ActUser stays null until Deserialize assigns it through the ref
        /// argument.
        /// </summary>
        UserPref _actUserPref;

        public UserPrefHandler() { }

        public void InitUserPref()
        {
            Serializer.Deserialize(_appStorage.GetConfigFilePath(_iniFileName), ref _actUserPref);
        }

        public void SaveUserPref()
        {
            Serializer.Serialize<UserPref>(_appStorage.GetConfigFilePath(_iniFileName), _actUserPref);
        }

        internal void Init(AppStorage appStorage)
        {
            _appStorage = appStorage;
            // The directory is created when missing, so SaveUserPref has a folder to write into on
            // a first run.
            if (!System.IO.Directory.Exists(appStorage.GetConfigPath()))
            {
                System.IO.Directory.CreateDirectory(appStorage.GetConfigPath());
            }
        }

        /// <summary>
        /// Public interface
        /// </summary>
        public UserPref ActUser
        {
            get { return _actUserPref; }
        }
    }
}
