/*
 * Provides the main window's menu strip, status strip and tool strip, with command items that
 * forward clicks to an AppMainForm and show or hide themselves by an application mode bitmask.
 * Setting a strip's AppMainForm walks its items recursively and hands that form to every command
 * item, so items added later receive it only when the property is set again. A mode value is
 * matched against each item's mask with a bitwise AND, and any shared bit counts as a match. After
 * visibility changes, each strip hides redundant separators. All three strips paint a vertical
 * gradient from BeginColor to EndColor over their whole area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Wrapper;

using CommonUtils;
using Wrapper.TracePrint;
using Form = System.Windows.Forms.Form;

namespace CommonAppAPI.WinForms
{
    /// <summary>
    /// Plain holder of fields with no logic of its own; TraceMain starts null and the other fields
    /// keep their type defaults until a caller fills them.
    /// </summary>
    public class AppMainFormInitParams
    {
        public AppStorage appStorage; 
        public Control parent;
        public Form mainForm;
        public TraceMain TraceMain = null;
        public string startParam;
    }

    /// <summary>
    /// Menu strip whose CmdStripMenuItem entries, at any depth of drop-downs, are bound to one
    /// AppMainForm and shown or enabled by mode masks.
    /// </summary>
    public class AppMenuStrip : MenuStrip
    {
        /// <summary>
        /// Per-item action that SetItemsProperty applies to every command item during its recursive
        /// walk.
        /// </summary>
        private delegate void SetItem(CmdStripMenuItem it);
        
        private AppMainForm m_AppMainForm;

        /// <summary>
        /// Top and bottom colors of the painted gradient, exposed as BeginColor and EndColor.
        /// </summary>
        Color m_Left;
        Color m_Right;

        [Description("Main application object."), Browsable(true), DefaultValue(null)]
        public AppMainForm AppMainForm
        {
            get { return m_AppMainForm; }
            // Assigning a non-null form pushes it into every command item present now; a null
            // value is stored here but leaves the items' existing references unchanged.
            set {
                m_AppMainForm = value;
                if (m_AppMainForm != null)
                {
                    SetAppMainForm(m_AppMainForm, Items);
                }
            }
        }

        public Color BeginColor
        {
            get { return m_Left; }
            set { m_Left = value; }
        }
        public Color EndColor
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        public AppMenuStrip()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The container overload registers the strip with the designer container first; both
        /// constructors then hook the gradient Paint handler through InitializeComponent.
        /// </summary>
        public AppMenuStrip(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
        /// <summary>
        /// Base of the menu commands: each subclass sets its own Text, Tag, click handler and masks
        /// in its constructor, and every click handler does nothing while no form is attached.
        /// </summary>
        public class CmdStripMenuItem: ToolStripMenuItem
        {
            protected AppMainForm m_AppMainForm;
            /// <summary>
            /// Last mode passed to SetVisible or SetEnabled.
            /// </summary>
            int m_AppMode = 0;
            /// <summary>
            /// Both masks default to 31, the five low bits, so an item that keeps this value shows
            /// in any mode holding one of those bits.
            /// </summary>
            public int m_AppModeVisibility = 31;
            public int m_AppModeEnabled = 31;

            [DefaultValue(null), Browsable(false)]
            public AppMainForm AppMainForm
            {
                get { return m_AppMainForm; }
                set { m_AppMainForm = value; }
            }

            public CmdStripMenuItem() : base()
            {

            }

            /// <summary>
            /// Shows the item when the mode shares at least one bit with the visibility mask; with
            /// mask 7, mode 2 gives 2 and shows it, while mode 8 gives 0 and hides it.
            /// </summary>
            internal void SetVisible(int appMode)
            {
                m_AppMode = appMode;
                this.Visible = (appMode & m_AppModeVisibility) > 0;
            }
            internal void SetEnabled(int appMode)
            {
                this.Enabled = (appMode & m_AppModeVisibility) > 0;
                m_AppMode = appMode;
            }
            /// <summary>
            /// Checks the attached form's current m_AppMode instead of the item's Visible property,
            /// and counts the item as visible when no form is attached; SolveSeparators uses this
            /// to decide whether a command item breaks a run of separators.
            /// </summary>
            internal bool IsVisible()
            {
                return m_AppMainForm == null || (m_AppMainForm.m_AppMode & m_AppModeVisibility) > 0;
            }
        }

        /// <summary>
        /// Depth-first walk that gives the form to each command item and then descends into the
        /// drop-down of any menu item, command or not, so nested submenus are bound too; a null
        /// collection ends that branch.
        /// </summary>
        public void SetAppMainForm(AppMainForm mainForm, ToolStripItemCollection items)
        {
            if (items == null)
            {
                return;
            }
            CmdStripMenuItem csmi;
            foreach (ToolStripItem it in items)
            {
                csmi = it as CmdStripMenuItem;
                if (csmi != null)
                {
                    csmi.AppMainForm = mainForm;
                }
                // Plain ToolStripMenuItem parents are descended into as well, so command items
                // under an ordinary submenu header still get the form.
                if (it is ToolStripMenuItem)
                {
                    SetAppMainForm(mainForm, (it as ToolStripMenuItem).DropDownItems);
                }
            }

        }

        /// <summary>
        /// Visibility mask 2: shown only in modes holding the bit of value 2, for example mode 2 or
        /// 3, and hidden in mode 4.
        /// </summary>
        public class Connect: CmdStripMenuItem
        {
            public Connect()
            {
                this.Tag = "MAIN_MENU_CONNECT";
                this.Text = "Connect";
                this.Click += new EventHandler(click);
                this.m_AppModeVisibility = 2;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Connect();
                }
            }

        }

        /// <summary>
        /// Mask 4 makes this the counterpart of Connect: in mode 2 only Connect shows, in mode 4
        /// only Disconnect.
        /// </summary>
        public class Disconnect : CmdStripMenuItem
        {
            public Disconnect(): base()
            {
                this.Tag = "MAIN_MENU_DISCONNECT";
                this.Text = "Disconnect";
                this.Click += new EventHandler(click);
                this.m_AppModeVisibility = 4;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Disconnect();
                }
            }

        }

        public class Logout : CmdStripMenuItem
        {
            public Logout()
            {
                this.Tag = "MAIN_MENU_LOGOUT";
                this.Text = "Logout";
                this.Click += new EventHandler(click);
                // Mask 23 is 16+4+2+1, so Logout shows in any mode sharing one of those bits and
                // hides in a mode such as 8 that shares none.
                this.m_AppModeVisibility = 23;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Logout();
                }
            }

        }

        /// <summary>
        /// Saves to the targets chosen by SaveLocal and SaveRemote; mask 7 shows it in any mode
        /// holding one of the three low bits.
        /// </summary>
        public class SaveData : CmdStripMenuItem
        {
            bool m_SaveRemote = true;

            bool m_SaveLocal = false;
            [Category("Application settings"), Browsable(true), DefaultValue(false)]
            public bool SaveLocal
            {
                get { return m_SaveLocal; }
                set { m_SaveLocal = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool SaveRemote
            {
                get { return m_SaveRemote; }
                set { m_SaveRemote = value; }
            }

            public SaveData()
            {
                this.Tag = "MAIN_MENU_SAVE";
                this.Text = "Save changes";
                this.Click += new EventHandler(click);
                this.m_AppModeVisibility = 7;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    // Builds the flag set by OR-ing in each selected target: the defaults give
                    // Remote alone, both true give Local and Remote, and both false pass None to
                    // Save.
                    AppSaveDataType saveDataType = AppSaveDataType.None;

                    saveDataType = m_SaveLocal? saveDataType | AppSaveDataType.Local: saveDataType;
                    saveDataType = m_SaveRemote? saveDataType | AppSaveDataType.Remote: saveDataType;
                    m_AppMainForm.Save(saveDataType);
                }
            }

        }

        /// <summary>
        /// Same target selection as SaveData, plus UseDialog passed straight through to Undo.
        /// </summary>
        public class Undo : CmdStripMenuItem
        {
            bool m_UndoRemote = true;
            bool m_UndoLocal = false;
            bool m_UseDialog = true;

            [Category("Application settings"), Browsable(true), DefaultValue(false)]
            public bool UndoLocal
            {
                get { return m_UndoLocal; }
                set { m_UndoLocal = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool UndoRemote
            {
                get { return m_UndoRemote; }
                set { m_UndoRemote = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool UseDialog
            {
                get { return m_UseDialog; }
                set { m_UseDialog = value; }
            }

            public Undo()
            {
                this.Tag = "MAIN_MENU_UNDO_CHANGES";
                this.Text = "Undo changes";
                this.Click += new EventHandler(click);
                this.m_AppModeVisibility = 7;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    // Flags built as in SaveData; with the defaults, Undo receives true and
                    // Remote.
                    AppSaveDataType saveDataType = AppSaveDataType.None;

                    saveDataType = m_UndoLocal ? saveDataType | AppSaveDataType.Local : saveDataType;
                    saveDataType = m_UndoRemote ? saveDataType | AppSaveDataType.Remote : saveDataType;
                    m_AppMainForm.Undo(m_UseDialog, saveDataType);
                }
            }

        }

        /// <summary>
        /// Keeps the default masks of 31.
        /// </summary>
        public class Settings : CmdStripMenuItem
        {
            public Settings()
            {
                this.Tag = "MAIN_MENU_SETTINGS";
                this.Text = "Settings";
                this.Click += new EventHandler(click);
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.ShowSettings();
                }
            }

        }

        /// <summary>
        /// Has no click handler; any action comes from items placed in its drop-down.
        /// </summary>
        public class Language : CmdStripMenuItem
        {
            public Language()
            {
                this.Tag = "MAIN_MENU_LANGUAGE";
                this.Text = "Languages";
            }
        }

        /// <summary>
        /// Calls Close on the attached form; its masks stay at 31.
        /// </summary>
        public class Close : CmdStripMenuItem
        {
            public Close()
            {
                this.Tag = "MAIN_MENU_EXIT";
                this.Text = "Close";
                this.Click += new EventHandler(click);
            }

            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Close();
                }
            }

        }


        /// <summary>
        /// The trace commands keep visibility mask 31; only the two that set an enabled mask behave
        /// differently under SetItemsEnabled.
        /// </summary>
        public class TraceLoadFromFile : CmdStripMenuItem
        {
            public TraceLoadFromFile()
            {
                this.Tag = "MAIN_MENU_LOAD_TRACE";
                this.Text = "Load trace from file";
                this.Click += new EventHandler(click);
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    this.AppMainForm.LoadTraceFromFile();
                }
            }

        }

        public class TraceAppendFromFile : CmdStripMenuItem
        {
            public TraceAppendFromFile()
            {
                this.Tag = "MAIN_MENU_APPEND_TRACE";
                this.Text = "Append trace from file";
                this.Click += new EventHandler(click);
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    this.AppMainForm.AppendTraceFromFile();
                }
            }

        }

        public class TraceSaveToFile : CmdStripMenuItem
        {
            public TraceSaveToFile()
            {
                this.Tag = "MAIN_MENU_SAVE_TRACE";
                this.Text = "Save trace to file";
                this.Click += new EventHandler(click);
                // Enabled mask 5 (4+1): under SetItemsEnabled the item is enabled in modes 1, 4 or
                // 5 and disabled in mode 2 or 8.
                m_AppModeEnabled = 5;
            }
            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    this.AppMainForm.SaveTraceToFile();
                }
            }

        }

        public class TraceAnalyzer : CmdStripMenuItem
        {
            public TraceAnalyzer()
            {
                this.Tag = "MAIN_MENU_TRACE_ANALYZER";
                this.Text = "Trace analyzer";
                this.Click += new EventHandler(click);
                // Enabled mask 8: in mode 8 this item is enabled while TraceSaveToFile, with mask
                // 5, is disabled.
                this.m_AppModeEnabled = 8;
            }

            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    this.AppMainForm.ShowTraceAnalyzer();
                }
            }


        }

        public class Help : CmdStripMenuItem
        {
            public Help()
            {
                this.Tag = "MAIN_MENU_HELP";
                this.Text = "Help";
                this.Click += new EventHandler(click);
            }

            void click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    this.AppMainForm.ShowHelp();
                }
            }

        }


        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components only on an explicit dispose, then lets the base
            // strip release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // appMenuStrip1
            // 
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AppMenuStrip_Paint);
            // 
            // AppMenuStrip
            // 
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Fills the whole strip with a vertical gradient from BeginColor at the top edge to
        /// EndColor at the bottom, creating a new brush on every paint.
        /// </summary>
        void AppMenuStrip_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), m_Left, m_Right); ;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            e.Graphics.FillRectangle(brush, rect);
        }

        #endregion
        #endregion

        /// <summary>
        /// Shared recursive walk behind SetItemsVisibility and SetItemsEnabled: the delegate holds
        /// the per-item rule and reads the mode from its own closure, while appMode is only handed
        /// down the recursion. Drop-downs of every menu item are visited, so nested commands change
        /// too.
        /// </summary>
        private void SetItemsProperty(ToolStripItemCollection items, int appMode, SetItem itemSetter)
        {
            if (items == null)
            {
                return;
            }
            CmdStripMenuItem csmi;
            foreach (ToolStripItem it in items)
            {
                csmi = it as CmdStripMenuItem;
                if (csmi != null)
                {
                    // Only CmdStripMenuItem entries are changed; separators and plain items pass
                    // through untouched here.
                    itemSetter(csmi);
                }
                if (it is ToolStripMenuItem)
                {
                    SetItemsProperty((it as ToolStripMenuItem).DropDownItems, appMode, itemSetter);
                }
            }
        }
        /// <summary>
        /// Sets each command item's Visible from its visibility mask, then tidies separators; with
        /// mode 4, Disconnect (mask 4) and Logout (mask 23) show while Connect (mask 2) hides.
        /// </summary>
        public void SetItemsVisibility(int appMode)
        {
            SetItemsProperty(Items, appMode, 
                             delegate(CmdStripMenuItem it) {
                                 it.Visible = (it.m_AppModeVisibility & appMode) > 0;
                             });
            SolveSeparators(Items);
        }

        /// <summary>
        /// Applies the enabled masks only; separators are left as they are.
        /// </summary>
        public void SetItemsEnabled(int appMode)
        {
            SetItemsProperty(Items, appMode, 
                             delegate(CmdStripMenuItem it) {
                                  it.Enabled = (it.m_AppModeEnabled & appMode) > 0;
                             });
        }

        /// <summary>
        /// Tidies separators at this level and, recursively, in each non-empty drop-down. It first
        /// shows every separator, then hides one that comes before any visible command item or
        /// right after another separator. Command items count as visible through IsVisible, while
        /// other items clear the separator flag without counting as visible. Example: A shown,
        /// separator, B hidden, separator, C shown leaves A, the first separator and C.
        /// </summary>
        private void SolveSeparators(ToolStripItemCollection items)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }

            ToolStripSeparator last_separator = null;

            foreach (ToolStripItem it in items)
            {
                // Resetting first lets separators hidden for an earlier mode reappear when the new
                // mode needs them.
                if (it is ToolStripSeparator)
                {
                    it.Visible = true;
                }
            }
            bool wasVisibleSeparator_ = false;
            bool wasVisibleMenuItem_ = false;
            foreach (ToolStripItem it in items)
            {
                if (it is ToolStripSeparator)
                {
                    last_separator = (ToolStripSeparator)it;
                    // Hidden when it follows another separator with nothing visible between them,
                    // or when no visible command item has come yet, which removes leading
                    // separators.
                    if (wasVisibleSeparator_ || !wasVisibleMenuItem_)
                    {
                        it.Visible = false;
                    }

                    wasVisibleSeparator_ = true;
                }
                else
                {
                    if (it is CmdStripMenuItem)
                    {
                        // A hidden command item leaves the flags as they are, so separators on
                        // both sides of it collapse into one.
                        if (((CmdStripMenuItem)it).IsVisible())
                        {
                            wasVisibleMenuItem_ = true;
                            wasVisibleSeparator_ = false;
                        }
                    }
                    else
                    {
                        wasVisibleSeparator_ = false;
                    }
                }
                // Recursion runs for every item that has children, and each submenu is tidied with
                // its own independent flags.
                ToolStripMenuItem tsmenui = it as ToolStripMenuItem;
                if (tsmenui != null && tsmenui.DropDownItems.Count > 0)
                {
                    SolveSeparators(tsmenui.DropDownItems);
                }
            }
            // When the walk ended on a separator with no visible item after it, the last separator
            // seen is hidden.
            if (wasVisibleSeparator_ && last_separator != null)
            {
                last_separator.Visible = false;
            }
        }
    }

    /// <summary>
    /// Status strip that adds three bordered labels in fixed order, load, mode and status, which
    /// are reachable through the read-only properties.
    /// </summary>
    public class AppStatusStrip : StatusStrip
    {
        private ToolStripStatusLabel m_LoadLabel;
        private ToolStripStatusLabel m_ModeLabel;
        private ToolStripStatusLabel m_StatusLabel;

        Color m_Left;
        Color m_Right;

        public ToolStripStatusLabel LoadLabel { get { return m_LoadLabel; } }
        public ToolStripStatusLabel ModeLabel { get { return m_ModeLabel; } }
        public ToolStripStatusLabel StatusLabel { get { return m_StatusLabel; } }
        
        /// <summary>
        /// Both constructors add the labels after InitializeComponent, so LoadLabel, ModeLabel and
        /// StatusLabel are non-null once construction ends.
        /// </summary>
        public AppStatusStrip()
        {
            InitializeComponent();
            AddStdItems();
        }
        public AppStatusStrip(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            AddStdItems();
        }

        private void AddStdItems()
        {
            m_LoadLabel = new ToolStripStatusLabel();
            // Only this label turns AutoSize off, so its 30 by 17 size is the one held fixed.
            m_LoadLabel.AutoSize = false;
            m_LoadLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
            m_LoadLabel.BorderStyle = Border3DStyle.SunkenOuter;
            m_LoadLabel.Size = new System.Drawing.Size(30, 17);
            Items.Add(m_LoadLabel);


            m_ModeLabel = new ToolStripStatusLabel();
            m_ModeLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
            m_ModeLabel.BorderStyle = Border3DStyle.SunkenOuter;
            m_ModeLabel.Size = new System.Drawing.Size(37, 17);
            Items.Add(m_ModeLabel);

            m_StatusLabel = new ToolStripStatusLabel();
            m_StatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
            // Text-only display; unlike the other two labels, this one sets no BorderSides.
            m_StatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_StatusLabel.Size = new System.Drawing.Size(111, 17);
            m_LoadLabel.AutoSize = false; 
            Items.Add(m_StatusLabel);
        }
        public Color BeginColor
        {
            get { return m_Left; }
            set { m_Left = value; }
        }
        public Color EndColor
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        /// <summary>
        /// Same vertical gradient as the menu strip, drawn over the full bounds on each paint.
        /// </summary>
        private void AppStatusStrip_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), m_Left, m_Right); ;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            e.Graphics.FillRectangle(brush, rect);
        }

        
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AppStatusStrip
            // 
            this.Paint += new PaintEventHandler(AppStatusStrip_Paint);

            this.ResumeLayout(false);


        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Tool strip of image buttons bound to an AppMainForm in the same way as the menu strip, with
    /// an optional default button set built by reflection.
    /// </summary>
    public class AppToolStrip : ToolStrip
    {
        /// <summary>
        /// Abstract base for the tool buttons: the visibility mask defaults to 31 and is exposed
        /// through AppModeVisibility for the designer; these buttons have no enabled mask.
        /// </summary>
        public abstract class CmdStripItem: ToolStripButton
        {
            protected int m_AppModeVisibility;
            [DefaultValue(null), Browsable(false)]
            public AppMainForm AppMainForm
            {
                get { return m_AppMainForm; }
                set { m_AppMainForm = value; }
            }

            protected AppMainForm m_AppMainForm;
            public int AppModeVisibility
            {
                get { return m_AppModeVisibility; }
                set { m_AppModeVisibility = value; }
            }

            public CmdStripItem()
            {
                m_AppModeVisibility = 31;
            }

            /// <summary>
            /// Same rule as the menu items: visible when appMode AND the mask is non-zero, so mask
            /// 23 with mode 8 gives 0 and hides the button.
            /// </summary>
            internal void SetVisible(int appMode)
            {
                this.Visible = (appMode & m_AppModeVisibility) > 0;
            }
        }
        /// <summary>
        /// Mask values match the menu counterparts (Logout 23, Connect 2, Disconnect 4, SaveData
        /// and Undo 7), so one mode gives both strips the same commands.
        /// </summary>
        public class Logout : CmdStripItem
        {
            public Logout() : base() 
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.Logout;
                this.Tag = "MAIN_MENU_LOGOUT";
                this.Click += new EventHandler(LogoutStripItem_Click);
                this.m_AppModeVisibility = 23;
            }
            void LogoutStripItem_Click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Logout();
                }
            }

        }

        public class Connect : CmdStripItem
        {
            public Connect()
                : base()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.Connect;
                this.Tag = "MAIN_MENU_CONNECT";
                this.Click += new EventHandler(LogoutStripItem_Click);
                this.m_AppModeVisibility = 2;
            }
            /// <summary>
            /// Although it shares the handler name used in Logout, this handler calls Connect.
            /// </summary>
            void LogoutStripItem_Click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Connect();
                }
            }

        }

        public class Disconnect : CmdStripItem
        {
            public Disconnect(): base()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.Disconnect;
                this.Tag = "MAIN_MENU_DISCONNECT";
                this.Click += new EventHandler(LogoutStripItem_Click);
                this.m_AppModeVisibility = 4;
            }
            void LogoutStripItem_Click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    m_AppMainForm.Disconnect();
                }
            }
            
        }

        public class SaveData : CmdStripItem
        {
            bool m_SaveRemote = true;

            bool m_SaveLocal = false;
            
            [Category("Application settings"), Browsable(true), DefaultValue(false)]
            public bool SaveLocal
            {
                get { return m_SaveLocal; }
                set { m_SaveLocal = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool SaveRemote
            {
                get { return m_SaveRemote; }
                set { m_SaveRemote = value; }
            }

            public SaveData(): base()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.SaveData;
                this.Tag = "MAIN_MENU_SAVE";
                this.Click += new EventHandler(LogoutStripItem_Click);
                this.m_AppModeVisibility = 7;
            }
            void LogoutStripItem_Click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    // Flags combined as in the menu's SaveData; the defaults send Remote only.
                    AppSaveDataType saveDataType = AppSaveDataType.None;

                    saveDataType = m_SaveLocal? saveDataType | AppSaveDataType.Local: saveDataType;
                    saveDataType = m_SaveRemote? saveDataType | AppSaveDataType.Remote: saveDataType;
                    m_AppMainForm.Save(saveDataType);
                }
            }

        }

        public class Undo : CmdStripItem
        {
            bool m_UndoRemote = true;
            bool m_UndoLocal = false;
            bool m_UseDialog = true;
            [Category("Application settings"), Browsable(true), DefaultValue(false)]
            public bool UndoLocal
            {
                get { return m_UndoLocal; }
                set { m_UndoLocal = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool UndoRemote
            {
                get { return m_UndoRemote; }
                set { m_UndoRemote = value; }
            }

            [Category("Application settings"), Browsable(true), DefaultValue(true)]
            public bool UseDialog
            {
                get { return m_UseDialog; }
                set { m_UseDialog = value; }
            }
        
            public Undo(): base()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.Undo;
                this.Tag = "MAIN_MENU_UNDO_CHANGES";
                this.Click += new EventHandler(LogoutStripItem_Click);
                this.m_AppModeVisibility = 7;
            }
            void LogoutStripItem_Click(object sender, EventArgs e)
            {
                if (m_AppMainForm != null)
                {
                    // Flags combined as in SaveData, with UseDialog passed through to Undo.
                    AppSaveDataType saveDataType = AppSaveDataType.None;

                    saveDataType = m_UndoLocal ? saveDataType | AppSaveDataType.Local : saveDataType;
                    saveDataType = m_UndoRemote ? saveDataType | AppSaveDataType.Remote : saveDataType;
                    m_AppMainForm.Undo(m_UseDialog, saveDataType);
                }
            }

        }


        /// <summary>
        /// Language buttons switch language on click through National.SwitchLanguage, using the
        /// code set by each subclass; no AppMainForm is needed, and a null code makes the click do
        /// nothing.
        /// </summary>
        public abstract class LangStripItem : CmdStripItem
        {
            protected string m_TwoLetterISOLanguageName;
            public string TwoLetterISOLanguageName {
                get { return m_TwoLetterISOLanguageName; } 
                set {m_TwoLetterISOLanguageName = value; }}

            public LangStripItem(): base()
            {
                this.Click += new EventHandler(LangStripItem_Click);
                // The base constructor has already set 31, which includes the bit of value 8, so
                // this OR leaves the mask at 31.
                this.m_AppModeVisibility |= 8;
            }
            
            void LangStripItem_Click(object sender, EventArgs e)
            {
                if (m_TwoLetterISOLanguageName != null)
                {
                    National.SwitchLanguage(m_TwoLetterISOLanguageName);
                }
            }
        }

        public class English : LangStripItem
        {
            public English(): base()
            {
                
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.En; 
                this.Tag = "LANGS_EN";
                this.m_TwoLetterISOLanguageName = "En";
            }
        }

        public class Czech : LangStripItem
        {
            public Czech(): base()
            {
                this.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.Image = Properties.Resources.Cz;
                this.Tag = "LANGS_CS";
                this.m_TwoLetterISOLanguageName = "Cz";
            }
        }

        private AppMainForm m_AppMainForm;
        /// <summary>
        /// When true, Init appends the default buttons.
        /// </summary>
        private bool m_FillDefaults;

        Color m_Left;
        Color m_Right;
        /// <summary>
        /// Default button layout, created in this order by Init; each type is built through its
        /// public parameterless constructor.
        /// </summary>
        Type[] m_DefaultItems = {typeof(Logout),
                                    typeof(ToolStripSeparator),
                                typeof(Connect),
                                typeof(Disconnect),
                                    typeof(ToolStripSeparator),
                                typeof(SaveData),
                                typeof(Undo),
                                    typeof(ToolStripSeparator),
                                typeof(Czech),
                                typeof(English)};
        [Description("Main application object."), Browsable(true), DefaultValue(null)]
        public AppMainForm AppMainForm
        {
            get { return m_AppMainForm; }
            set {
                // Binds the form to the command buttons present now; buttons added later,
                // including those from FillDefaults, stay unbound until this property is set
                // again.
                m_AppMainForm = value;
                if (m_AppMainForm != null)
                {
                    SetAppMainForm(m_AppMainForm, this.Items);
                }
            }
        }

        [Description("Main application object."), Browsable(true), DefaultValue(false)]
        public bool FillDefaults
        {
            get { return m_FillDefaults; }
            // Every assignment calls Init, even false, in which case Init adds nothing.
            set {
                m_FillDefaults = value;
                Init();
            }

        }
        
        public AppToolStrip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reflection builds each default type and appends it to the existing items rather than
        /// replacing them, so every call with the flag set adds the whole list again. The new
        /// buttons have no form until AppMainForm is assigned afterwards.
        /// </summary>
        public void Init()
        {
            if (m_FillDefaults)
            {
                foreach( Type t in m_DefaultItems)
                {
                    // An empty type array selects the parameterless constructor.
                    System.Reflection.ConstructorInfo ci =  t.GetConstructor(new Type[0]);
                    ToolStripItem itm  = (ToolStripItem)ci.Invoke(new object[0]);
                    Items.Add(itm);
                    
                }
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AppToolStrip_Paint);
            // 
            // AppToolStrip
            // 

            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        public AppToolStrip(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
        /// <summary>
        /// Walks top-level items only, unlike the menu strip, which also descends into drop-downs;
        /// separators are tidied afterwards.
        /// </summary>
        public void SetItemsVisibility(int appMode)
        {
            foreach (ToolStripItem itm in this.Items)
            {
                CmdStripItem tsi = itm as CmdStripItem;
                if (tsi != null)
                {
                    tsi.SetVisible(appMode);
                }
            }
            this.SolveSeparators();
        }
        /// <summary>
        /// Shows every separator, hides any separator that follows another visible separator with
        /// no visible item between them, then hides a separator left first or last. Example: the
        /// default layout in mode 8 leaves only the three separators and the two language buttons
        /// visible; the second and third separators are hidden as repeats and the first as the
        /// leading item, leaving Czech and English.
        /// </summary>
        private void SolveSeparators()
        {
            foreach (ToolStripItem it in this.Items)
            {
                if (it is ToolStripSeparator)
                {
                    it.Visible = true;
                }
            }
            if (this.Items == null)
            {
                return;
            }

            {
                bool wasVisible = false;
                int i;
                for (i = 0; i < this.Items.Count; i++)
                {
                    // Items already hidden are skipped, so they neither break nor extend a run of
                    // separators.
                    if (this.Items[i].Visible)
                    {
                        if (this.Items[i] is ToolStripSeparator)
                        {
                            if (wasVisible)
                            {
                                this.Items[i].Visible = false;
                            }
                            wasVisible = true;
                        }
                        else
                        {
                            wasVisible = false;
                        }
                    }
                       
                }

                // The earlier pass leaves no two visible separators adjacent, so at most one
                // separator sits at each end and a single check per end suffices.
                ToolStripItem firstVisibleItem = this.FirstVisibleItem();
                if (firstVisibleItem != null && firstVisibleItem is ToolStripSeparator)
                {
                    firstVisibleItem.Visible = false;
                }
                firstVisibleItem = this.LastVisibleItem();
                if (firstVisibleItem != null && firstVisibleItem is ToolStripSeparator)
                {
                    firstVisibleItem.Visible = false;
                }

            }
        }

        /// <summary>
        /// Both helpers return null when no item is visible.
        /// </summary>
        private ToolStripItem FirstVisibleItem()
        {
            if (Items == null)
            {
                return null;
            }
            foreach (ToolStripItem it in Items)
            {
                if (it.Visible)
                {
                    return it;
                }
            }
            return null;
        }

        private ToolStripItem LastVisibleItem()
        {
            if (Items == null)
            {
                return null;
            }
            for (int i = Items.Count-1; i >=0; i--)
            {
                if (Items[i].Visible)
                {
                    return Items[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same walk as the menu strip's version but binds CmdStripItem buttons; it still descends
        /// into menu-item drop-downs.
        /// </summary>
        public void SetAppMainForm(AppMainForm mainForm, ToolStripItemCollection items)
        {
            if (items == null)
            {
                return;
            }
            CmdStripItem cssi;
            foreach (ToolStripItem it in items)
            {
                cssi = it as CmdStripItem;
                if (cssi != null)
                {
                    cssi.AppMainForm = mainForm;
                }
                if (it is ToolStripMenuItem)
                {
                    SetAppMainForm(mainForm, (it as ToolStripMenuItem).DropDownItems);
                }
            }

        }

        public Color BeginColor
        {
            get { return m_Left; }
            set { m_Left = value; }
        }
        public Color EndColor
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        /// <summary>
        /// Same vertical gradient as the other strips, built from the strip bounds at an angle of
        /// 90 degrees.
        /// </summary>
        private void AppToolStrip_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, m_Left, m_Right, 90);

            Rectangle rect2 = new Rectangle(0, 0, this.Width, this.Height);
            e.Graphics.FillRectangle(brush, rect2);

        }

    }
}
