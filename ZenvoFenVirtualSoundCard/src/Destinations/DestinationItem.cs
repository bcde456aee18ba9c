/*
 * Models one node of a checkable tree of groups and speakers, with its checked state, volume, mute
 * flag and label, and raises PropertyChanged for bound views. Setting IsChecked pushes a definite
 * value down to every child and recomputes each ancestor from its children, so the tree stays
 * consistent from either direction. Setting Volume writes the value into the data row when one was
 * given, refreshes the three wave flags and copies the volume to checked children, which repeat
 * the same steps. The UserInput flag gates the DestinationItemChanged event and the Volume
 * notification, so callers can update values without echoing them back.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace ZenvoFen.VirtualSoundCard.Destinations
{
    /// <summary>
    /// The DestinationItem class contains all informations about the
    /// destination's online media.
    /// </summary>
    public class DestinationItem : IEquatable<DestinationItem>, INotifyPropertyChanged
    {
        /// <summary>
        /// The DestinationItemChangedDel delegate to alarm the host application,
        /// that the Checked state or the volume of this item has been changed.
        /// </summary>
        /// <param name="item">This item.</param>
        public delegate void DestinationItemChangedDel(DestinationItem item);

        /// <summary>
        /// Raised from DestItemChanged when IsChecked or Volume changes, and only while UserInput
        /// is true; Muted and Text changes do not raise it.
        /// </summary>
        public event DestinationItemChangedDel DestinationItemChanged;

        /// <summary>
        /// Both ids are -1 until the constructor or the properties set them.
        /// </summary>
        private decimal _destId = -1;
        private DestinationType _destType;
        /// <summary>
        /// An item starts unchecked and muted; the constructor replaces the mute flag but not the
        /// checked state.
        /// </summary>
        private bool? _isChecked = false;
        private bool _muted = true;
        private ObservableCollection<DestinationItem> _items;
        private DestinationItem _parent;
        private decimal _parentGroupId = -1;
        private string _text;
        private DestinationState _userState;
        /// <summary>
        /// When false, DestinationItemChanged is not raised and Volume changes are not announced
        /// through PropertyChanged, but the row write, wave flags and child updates still run.
        /// </summary>
        private bool _userInput = true;
        private decimal _volume;
        private bool _volumeWave1;
        private bool _volumeWave2;
        private bool _volumeWave3;
        private bool _isThreeState;

        public decimal DestId
        {
            get { return _destId; }
            set { _destId = value; }
        }

        public DestinationType DestType
        {
            get { return _destType; }
            set { _destType = value; }
        }

        public DestinationItem Parent
        {
            get
            {
                return _parent;
            }
            // Only the reference is stored; no Items collection is changed here. The new parent's
            // state is then recounted from its Items as they stand, so the count includes this
            // item only if it is already in that collection.
            set
            {
                _parent = value;
                SetParentsChecked(_parent);
            }
        }

        public decimal ParentGroupId
        {
            get { return _parentGroupId; }
            set { _parentGroupId = value; }
        }

        public bool UserInput
        {
            get { return _userInput; }
            set { _userInput = value; }
        }
        /// <summary>
        /// Data row that SetDatabaseVolume writes to; when it is null, volume changes stay in
        /// memory only.
        /// </summary>
        private System.Data.DataRow m_row;
        /// <summary>
        /// The constructor to create a new DestinationItem.
        /// </summary>
        /// <param name="destType">Can be group or speaker.</param>
        /// <param name="row">The database entity of destination item.</param>
        /// <param name="destId">The destination id.</param>
        /// <param name="text">The display text.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="muted">The muted state.</param>
        /// <param name="parentGroupId">The parent group id.</param>
        public DestinationItem(DestinationType destType, DataRow row, decimal destId, string text,
            decimal volume, bool muted, decimal parentGroupId)
        {
            // Fields are assigned directly and not through the properties, so construction raises
            // no events and writes nothing to the row. The wave flags stay false whatever the
            // starting volume.
            _items = new ObservableCollection<DestinationItem>();
            m_row = row;
            _parentGroupId = parentGroupId;
            _destType = destType;
            _destId = destId;
            _volume = volume;
            _muted = muted;
            _text = text;
        }

        private void StopLickerTimer()
        {
        }

        /// <summary>
        /// Runs before PropertyChanged in both IsChecked and Volume, and after the field is
        /// assigned, so handlers already read the new value.
        /// </summary>
        private void DestItemChanged()
        {
            StopLickerTimer();
            if (DestinationItemChanged != null && _userInput)
                DestinationItemChanged(this);
        }

        /// <summary>
        /// Raised only on an actual IsChecked change, after PropertyChanged, with empty event
        /// arguments.
        /// </summary>
        public event EventHandler ActiveChanged;
        protected virtual void OnActiveChanged()
        {
            if (ActiveChanged != null)
                ActiveChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Three-valued: true is checked, false is unchecked, and null marks a parent whose
        /// children disagree.
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // This equality test ends the recursion. Parents and children set each other back
                // and forth, and setting the value already held does nothing.
                if (value != _isChecked)
                {
                    _isChecked = value;
                    DestItemChanged();
                    NotifyPropertyChanged("IsChecked");
                    OnActiveChanged();
                    SetParentsChecked(Parent);
                    // An indeterminate value is not pushed down, because SetChildrenChecked
                    // returns on null. A parent that turns null because its children differ
                    // therefore leaves those children as they are.
                    SetChildrenChecked(Items, value);
                }
            }
        }

        /// <summary>
        /// Walks from the given node up to the root and derives each node's state from its direct
        /// children. Example: children true, true, false give 2 checked and 0 null, which is
        /// neither all nor zero, so the parent becomes null. Children that are all false give
        /// false. An empty Items collection counts as all checked, so a parent without children
        /// becomes true.
        /// </summary>
        private void SetParentsChecked(DestinationItem parent)
        {
            if (parent != null)
            {
                int checkedCounter = parent.Items.Count(x => x.IsChecked == true);
                int uncheckedCounter = parent.Items.Count(x => x.IsChecked == null);
                if (checkedCounter == parent.Items.Count)
                    parent.IsChecked = true;
                else if (uncheckedCounter > 0)
                    parent.IsChecked = null;
                else if (checkedCounter == 0)
                    parent.IsChecked = false;
                else
                    parent.IsChecked = null;
                // The parent's own setter already climbs further when its value changes; this call
                // also climbs when the value stayed the same.
                if (parent.Parent != null)
                    SetParentsChecked(parent.Parent);
            }
        }

        private void SetChildrenChecked(ObservableCollection<DestinationItem> observableCollection,
            bool? isChecked)
        {
            if (!isChecked.HasValue)
                return;
            foreach (DestinationItem item in observableCollection)
                item.IsChecked = isChecked;
        }

        public bool Muted
        {
            get { return _muted; }
            set
            {
                // Muted only notifies bound views. It does not raise DestinationItemChanged or
                // write to the data row.
                if (value != _muted)
                {
                    _muted = value;
                    NotifyPropertyChanged("Muted");
                }
            }
        }

        /// <summary>
        /// The connected volume of this destination group.
        /// Volume in a range from 0 up to 4096.
        /// </summary>
        public decimal Volume
        {
            get { return _volume; }
            set
            {
                // The steps run in this order: change event, row write, view notification, wave
                // flags, then checked children. Each child's setter repeats the whole sequence for
                // its own subtree.
                if (value != _volume)
                {
                    _volume = value;
                    DestItemChanged();
                    SetDatabaseVolume(_volume);
                    if (_userInput)
                        NotifyPropertyChanged("Volume");
                    SetVolumeLevel(value);
                    SetChildrenVolume(Items, value);
                }
            }
        }

        /// <summary>
        /// Only groups and speakers are written; any other type, or a null row, leaves the data
        /// alone. Each call wraps the row in a new entity, sets its volume and then runs the save
        /// check.
        /// </summary>
        private void SetDatabaseVolume(decimal volume)
        {
            if (m_row != null)
            {

                if (_destType == DestinationType.GROUP)
                {
                    Entities.ELLELIX_SRVT_GROUPS_Entity g = new Entities.ELLELIX_SRVT_GROUPS_Entity(m_row);
                    g.Volume = volume;
                    Wrapper.DbMain.CheckSaved(false, false, null);
                }
                else if (_destType == DestinationType.SPEAKER)
                {
                    Entities.ELLELIX_SRVT_SPEAKERS_Entity m = new Entities.ELLELIX_SRVT_SPEAKERS_Entity(m_row);
                    m.Volume = volume;
                    Wrapper.DbMain.CheckSaved(false, false, null);
                }
            }
        }

        /// <summary>
        /// The true user state shows, if the destination is explicit checked,
        /// explicit unchecked or is implicit checked by the group state.
        /// </summary>
        public DestinationState UserState
        {
            get { return _userState; }
            set
            {
                if (_userState != value)
                {
                    _userState = value;
                    NotifyPropertyChanged("UserState");
                }
            }
        }

        private void SetVolumeLevel(decimal value)
        {
            // Maps the 0 to 4096 volume to a whole percent, dropping the fraction. Example: 2048
            // gives 50, which sets only the first wave. 3000 gives 73 (300000 / 4096 = 73.2),
            // which sets the first two. 4096 gives 100, which sets all three.
            int percent = (int)((value * 100) / 4096);
            if (percent > 90)
            {
                VolumeWave1 = true;
                VolumeWave2 = true;
                VolumeWave3 = true;
            }
            else if (percent > 60)
            {
                VolumeWave1 = true;
                VolumeWave2 = true;
                VolumeWave3 = false;
            }
            else if (percent > 30)
            {
                VolumeWave1 = true;
                VolumeWave2 = false;
                VolumeWave3 = false;
            }
            else if (percent == 0)
            {
                VolumeWave1 = false;
                VolumeWave2 = false;
                VolumeWave3 = false;
            }
        }

        private void SetChildrenVolume(ObservableCollection<DestinationItem> observableCollection,
            decimal volume)
        {
            // Only fully checked children take the new volume; unchecked and indeterminate
            // children keep their own.
            foreach (DestinationItem item in observableCollection)
            {
                if (item.IsChecked == true)
                    item.Volume = volume;
            }
        }

        public bool VolumeWave1
        {
            get { return _volumeWave1; }
            set
            {
                if (value != _volumeWave1)
                {
                    _volumeWave1 = value;
                    NotifyPropertyChanged("VolumeWave1");
                }
            }
        }

        public bool VolumeWave2
        {
            get { return _volumeWave2; }
            set
            {
                if (value != _volumeWave2)
                {
                    _volumeWave2 = value;
                    NotifyPropertyChanged("VolumeWave2");
                }
            }
        }

        public bool VolumeWave3
        {
            get { return _volumeWave3; }
            set
            {
                if (value != _volumeWave3)
                {
                    _volumeWave3 = value;
                    NotifyPropertyChanged("VolumeWave3");
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    NotifyPropertyChanged("Text");
                }
            }
        }

        public ObservableCollection<DestinationItem> Items
        {
            get { return _items; }
            set
            {
                // A null assignment is ignored, so Items is never null after construction.
                if (value != null)
                    _items = value;
            }
        }

        public bool IsThreeState
        {
            get { return _isThreeState; }
            set
            {
                // Unlike the other settable properties, IsThreeState raises no PropertyChanged.
                if (value != _isThreeState)
                {
                    _isThreeState = value;
                }
            }
        }

        public bool Equals(DestinationItem other)
        {
            if (other == null)
                return false;
            // Compares seven values; Parent, Items, ParentGroupId, UserInput and the data row are
            // not part of this comparison.
            if (this.DestId == other.DestId &&
                this.DestType == other.DestType &&
                this.IsChecked == other.IsChecked &&
                this.Muted == other.Muted &&
                this.Text == other.Text &&
                this.UserState == other.UserState &&
                this.Volume == other.Volume)
                return true;
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            DestinationItem message = obj as DestinationItem;
            if (message == null)
                return false;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // XOR of the same seven values the typed Equals compares, so items that are equal
            // under that comparison get the same hash.
            return this.DestId.GetHashCode() ^
                this.DestType.GetHashCode() ^
                this.IsChecked.GetHashCode() ^
                this.Muted.GetHashCode() ^
                this.Text.GetHashCode() ^
                this.UserState.GetHashCode() ^
                this.Volume.GetHashCode();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so code outside the item can raise a notification for any property name.
        /// </summary>
        public void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
