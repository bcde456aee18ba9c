using CommonUtils;
using H.NotifyIcon;
using H.NotifyIcon.Core;

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// Presenter - pattern singleton
    /// Main function - shows messages in taskbar baloon
    /// </summary>
    public sealed class BalloonNotificator
    {
        #region Init
        /// <summary>
        /// Singleton - unique instance
        /// </summary>
        private static BalloonNotificator s_instance;
        
        /// <summary>
        /// Access to BalloonNotificator (pattern singleton)
        /// </summary>
        public static BalloonNotificator Instance
        {
            get
            {
                // Created lazily on first access.
                if (s_instance == null)
                {
                    s_instance = new BalloonNotificator();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private BalloonNotificator()
        {
        }
        #endregion

        #region Members
        
        /// <summary>
        /// 
        /// </summary>
        private TaskbarIcon m_taskbarIcon;
        #endregion Members

        #region Public methods
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="taskbarIcon"></param>
        public void Initialize(TaskbarIcon taskbarIcon)
        {
            // Must be called before ShowError or ShowInfo; until then m_taskbarIcon is null.
            this.m_taskbarIcon = taskbarIcon;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        public void ShowError(string title,string message)
        {
            // Only the icon differs from ShowInfo.
            m_taskbarIcon.ShowNotification(title, message, NotificationIcon.Error);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        public void ShowInfo(string title,string message)
        {
            m_taskbarIcon.ShowNotification(title, message, NotificationIcon.Info);
        }
        #endregion Public methods



    }

}
