/*
 * Models one entry of a destination tree as WPF dependency properties, so XAML bindings can read
 * and change its check state, volume, mute flag, image and hint texts. The constructor passes
 * source, text, value and the change callback to the base hierarchical item, then fills the
 * remaining properties. The link to a parent is only the ParentGroupId number, not an object
 * reference. Hint texts come from National.GetText by key, and the Muted setter keeps MutedTag
 * matched to the mute flag.
 */
using System;
using System.Drawing;
using CommonUtils;

namespace ZenvoFenUtils.Destinations
{
    public class DestinationItem : Wrapper.DbWpfHiearchicalItem
    {
        /// <summary>
        /// Defaults to -1 when no parent group id has been set; the value is a Decimal, so bindings
        /// must supply a decimal, not an int.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ParentGroupIdProperty =
            System.Windows.DependencyProperty.Register("ParentGroupId", typeof(Decimal), typeof(DestinationItem), new System.Windows.UIPropertyMetadata((Decimal)(-1)));
        public Decimal ParentGroupId
        {
            get
            {
                return (Decimal)this.GetValue(ParentGroupIdProperty);
            }
            set
            {
                this.SetValue(ParentGroupIdProperty, value);
            }
        }

        /// <summary>
        /// Nullable so a three-state check box can show the indeterminate value (null); the default
        /// is false, not null.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCheckedProperty =
            System.Windows.DependencyProperty.Register("IsChecked", typeof(bool?), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(false));
        public bool? IsChecked
        {
            get
            {
                return (bool?)this.GetValue(IsCheckedProperty);
            }
            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Inside this class the name Type resolves to the nested enum below, not System.Type, so
        /// this registers an enum-typed property that defaults to SPEAKER.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TypeProperty =
            System.Windows.DependencyProperty.Register("Type", typeof(Type), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(Type.SPEAKER));

        /// <summary>
        /// Kind of destination the item stands for; DestType stores it through TypeProperty.
        /// </summary>
        public enum Type
        {
            GROUP,
            SPEAKER,
            COMMON_DST
        }

        public Type DestType
        {
            get
            {
                return (Type)this.GetValue(TypeProperty);
            }
            set
            {
                this.SetValue(TypeProperty, value);
            }
        }

        /// <summary>
        /// Identifier of the destination within its kind; -1 when unset, like ParentGroupId.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DestIdProperty =
            System.Windows.DependencyProperty.Register("DestId", typeof(Decimal), typeof(DestinationItem), new System.Windows.UIPropertyMetadata((Decimal)(-1)));
        public Decimal DestId
        {
            get
            {
                return (Decimal)this.GetValue(DestIdProperty);
            }
            set
            {
                this.SetValue(DestIdProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, so every item can be checked unless this is turned off.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCheckEnabledProperty =
            System.Windows.DependencyProperty.Register("IsCheckEnabled", typeof(bool), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(true));
        public bool IsCheckEnabled
        {
            get
            {
                return (bool)this.GetValue(IsCheckEnabledProperty);
            }
            set
            {
                this.SetValue(IsCheckEnabledProperty, value);
            }
        }

        /// <summary>
        /// Status shown for the destination; new items start as Logged through UserStateProperty's
        /// default.
        /// </summary>
        public enum State
        {
            Error,
            Logged,
            Transmitting,
            Playing,
            TransmittingOther
        }

        public static readonly System.Windows.DependencyProperty UserStateProperty =
            System.Windows.DependencyProperty.Register("UserState", typeof(State), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(State.Logged));
        public State UserState
        {
            get
            {
                return (State)this.GetValue(UserStateProperty);
            }
            set
            {
                this.SetValue(UserStateProperty, value);
            }
        }

        /// <summary>
        /// Default is null until the constructor assigns each item its own Bitmap.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ImageProperty =
            System.Windows.DependencyProperty.Register("Image", typeof(Bitmap), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(null));
        public Bitmap Image
        {
            get
            {
                return (Bitmap)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        public static readonly System.Windows.DependencyProperty VolumeProperty =
            System.Windows.DependencyProperty.Register("Volume", typeof(int), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(0));
        public int Volume
        {
            get
            {
                return (int)GetValue(VolumeProperty);
            }
            set
            {
                SetValue(VolumeProperty, value);
            }
        }

        public static readonly System.Windows.DependencyProperty MutedProperty =
            System.Windows.DependencyProperty.Register("Muted", typeof(bool), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(false));
        /// <summary>
        /// Only this CLR setter updates MutedTag; a change made straight through
        /// SetValue(MutedProperty, ...) or a binding that bypasses the wrapper leaves the tag as it
        /// was.
        /// </summary>
        public bool Muted
        {
            get
            {
                return (bool)GetValue(MutedProperty);
            }
            set
            {
                SetValue(MutedProperty, value);
                // When muted the hint offers unmuting (PLAYER_UNMUTEhint), otherwise muting
                // (PLAYER_MUTEhint), so the tooltip names the action a click would take.
                this.SetValue(MutedTagProperty, National.GetText(value ? "PLAYER_UNMUTEhint" : "PLAYER_MUTEhint"));
            }
        }

        /// <summary>
        /// The metadata default is the raw key; the constructor and SetTag replace it with the text
        /// National.GetText returns.
        /// </summary>
        public static readonly System.Windows.DependencyProperty VolumeTagProperty =
            System.Windows.DependencyProperty.Register("VolumeTag", typeof(string), typeof(DestinationItem), new System.Windows.UIPropertyMetadata("PLAYER_VOLUMEhint"));
        public string VolumeTag
        {
            get
            {
                return (string)GetValue(VolumeTagProperty);
            }
            set
            {
                SetValue(VolumeTagProperty, value);
            }
        }

        public static readonly System.Windows.DependencyProperty MutedTagProperty =
            System.Windows.DependencyProperty.Register("MutedTag", typeof(string), typeof(DestinationItem), new System.Windows.UIPropertyMetadata("PLAYER_MUTEhint"));
        public string MutedTag
        {
            get
            {
                return (string)GetValue(MutedTagProperty);
            }
            set
            {
                SetValue(MutedTagProperty, value);
            }
        }

        /// <summary>
        /// Unlike the other tags, nothing shown here assigns this one, so it keeps whatever the
        /// owner sets.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCheckedTagProperty =
            System.Windows.DependencyProperty.Register("IsCheckedTag", typeof(string), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(""));

        public string IsCheckedTag
        {
            get
            {
                return (string)GetValue(IsCheckedTagProperty);
            }
            set
            {
                SetValue(IsCheckedTagProperty, value);
            }
        }

        public static readonly System.Windows.DependencyProperty IsThreeStateProperty =
            System.Windows.DependencyProperty.Register("IsThreeState", typeof(bool), typeof(DestinationItem), new System.Windows.UIPropertyMetadata(false));
        public bool IsThreeState
        {
            get
            {
                return (bool)GetValue(IsThreeStateProperty);
            }
            set
            {
                SetValue(IsThreeStateProperty, value);
            }
        }

        /// <summary>
        /// Base fields are set first by the base constructor; the property assignments below then
        /// run in order, and that order decides the final MutedTag.
        /// </summary>
        public DestinationItem(Wrapper.DbWpfCommonSource source, Type destType, Decimal destId, String text, object value, int volume, bool muted, Decimal parentGroupId, ItemPropertyChangedDel propertyUserChanged)
            : base(source, text, value, propertyUserChanged)
        {
            this.ParentGroupId = parentGroupId;

            this.DestType = destType;
            this.DestId = destId;
            this.Volume = volume;
            // Assigning through the property runs the Muted setter, which also sets MutedTag from
            // the flag.
            this.Muted = muted;
            // new Bitmap(Image) makes a fresh copy of the resource image, so items do not share
            // one Bitmap instance.
            this.Image = new Bitmap(ZenvoFenUtils.Properties.Resources.dest_chooser_zenvofen);
            this.VolumeTag = National.GetText("PLAYER_VOLUMEhint");
            // Runs after Muted was set, so MutedTag ends as the mute hint even when muted is true;
            // for example, muted = true first gives PLAYER_UNMUTEhint, then this line replaces it.
            this.MutedTag = National.GetText("PLAYER_MUTEhint");
        }
         /// <summary>
         /// Re-fetches both hint texts; like the constructor, it always uses the mute key, whatever
         /// Muted currently holds.
         /// </summary>
         public void SetTag()
         {
             this.VolumeTag = National.GetText("PLAYER_VOLUMEhint");
             this.MutedTag = National.GetText("PLAYER_MUTEhint");
         }
    }
}
