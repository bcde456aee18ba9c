using Wrapper;
using ZenvoFen.VirtualSoundCard.Destinations;
using System.Collections.ObjectModel;

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// View model for data binding. Each setter raises a change notification only when its value
    /// actually changes.
    /// </summary>
    public class ZenvoFenVirtualSoundCardData : ANotifyPropertyChanged {
        
        #region members

        bool m_isLogged;
        bool m_canSeeDatabase;

        #endregion
        #region construction + destruction

        /// <summary>
        /// initializes viewmodel member
        /// </summary>
        public ZenvoFenVirtualSoundCardData() {
            // Created once; the private setter keeps the same instance, so bindings follow its
            // contents rather than a replaced collection.
            this.Destinations = new ObservableCollection<DestinationItem>();
        }
        #endregion
        #region interface

        /// <summary>
        /// indicates if application is connected or disconected
        /// </summary>
        public bool IsLogged {
            get { return m_isLogged;
            }
            set {
                if (m_isLogged != value) {
                    m_isLogged = value;
                    OnPropertyChanged("IsLogged");
                    // IsUnlogged has no setter and is derived from m_isLogged, so its notification
                    // must be raised here too, or bindings to it go stale.
                    OnPropertyChanged("IsUnlogged");
                }
            }
        }

        /// <summary>
        /// indicates if application is connected or disconected
        /// </summary>
        public bool IsUnlogged {
            get {
                return !m_isLogged;
            }
        }

        /// <summary>
        /// indicates if database button is visible in menu
        /// </summary>
        public bool CanSeeDatabase {
            get {
                return m_canSeeDatabase;
            }
            set {
                if (m_canSeeDatabase != value) {
                    m_canSeeDatabase = value;
                    // The name passed must match the property name exactly, or bound views miss
                    // the update.
                    OnPropertyChanged("CanSeeDatabase");
                }
            }
        }

        /// <summary>
        /// observable collection of destination items
        /// </summary>
        public ObservableCollection<DestinationItem> Destinations { get; private set; }
        #endregion
    }
}
