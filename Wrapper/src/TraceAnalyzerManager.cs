/*
 * Manages a set of trace analyzers. It creates them, builds their settings and display tabs, keeps
 * preferences as XML, and feeds trace records to the ones that are active. Initialize builds the
 * settings controls, then loads the manager preferences and each analyzer's own preferences. Start
 * picks the planned analyzers from the checked list items, builds their display tabs and, if a
 * database is in use, reads its columns. ReadDone then runs the chosen mode: FromFile reads the
 * listed files, Once processes all current records, and OnTheFly analyzes records as AddRecords
 * reports them and repaints on a timer. m_Preferences holds the mode, time filter and interval;
 * LoadSettings must have filled it before anything reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Globalization;

using Wrapper.Trace;

namespace Wrapper
{
  /// <summary>
  /// Receives trace callbacks through ITraceChild and exposes number, time and print helpers that
  /// analyzers use through their m_Tm reference.
  /// </summary>
  public class TraceAnalyzerManager : ITraceChild
  {
    /// <summary>
    /// Raised with the current preferences at the start of both LoadSettings and SaveSettings.
    /// </summary>
    public delegate void SettingsChangedDel(TraceAnalyzerManagerPref settings);
    public event SettingsChangedDel SettingsChanged;

    public delegate void OnModeChanged();
    public delegate void OnStarted();

    /// <summary>
    /// File name handed to the application storage to get the path of the preferences XML.
    /// </summary>
    string m_IniFileName; // {get;set;}

    /// <summary>
    /// The constructor assigns the same control instance to m_AdvancedSettings, so each Init and
    /// SetTraceAnalyzerMode call on the pair reaches one object twice.
    /// </summary>
    ITraceAnalyzerSettings m_Settings;      // {get;set;}
    ITraceAnalyzerSettings m_AdvancedSettings; // {get;set;}
    ProgressBar m_ProgressBar;      // {get;set;}
    Label m_StatusLabel;            // {get;set;}
    TabControl m_AnalyzerTab;       // {get;set;}
    TabControl m_AnalyzerSettingsTab; // {get;set;}
    ListView m_AnalyzerSettingsListView; // {get;set;}
    /// <summary>
    /// File being read during LoadFromFiles; it is null outside that loop, and ActFile also hides
    /// it unless the mode is FromFile.
    /// </summary>
    string m_ActFile;

    /// <summary>
    /// m_AllChilds holds every registered analyzer. m_PlannedChilds is the subset that
    /// TraceAnalyzerDependencies.Compute fills on each Start; only those analyzers receive records
    /// and get display tabs.
    /// </summary>
    List<TraceAnalyzer> m_AllChilds = new List<TraceAnalyzer>();
    List<TraceAnalyzer> m_PlannedChilds = new List<TraceAnalyzer>();
    /// <summary>
    /// Passed this manager on construction and flushed on every Start that has at least one planned
    /// analyzer.
    /// </summary>
    internal TraceAddressCollection m_AllAddress;

    internal TraceAnalyzerManagerPref m_Preferences;
    /// <summary>
    /// OR of the integer values of the modes allowed for the current database mode; it is reset to
    /// 0 before each rebuild, so modes that are no longer allowed drop out.
    /// </summary>
    public int m_PermittedModes;
    /// <summary>
    /// Created anew on each database mode change while a database is open, otherwise null;
    /// InitChilds copies it into every analyzer.
    /// </summary>
    public DbAccessor m_Accessor;
    #region Settings

    public string IniFileName
    {
      get { return m_IniFileName; }
      set { m_IniFileName = value; }
    }

    internal ITraceAnalyzerSettings Settings
    {
      get { return m_Settings; }
      set { m_Settings = value; }
    }

    internal ITraceAnalyzerSettings AdvancedSettings
    {
      get { return m_AdvancedSettings; }
      set { m_AdvancedSettings = value; }
    }

    /// <summary>
    /// ProgressBar kde se zobrazuje postup analyzeru.
    /// </summary>
    public ProgressBar ProgressBar
    {
      get { return m_ProgressBar; }
      set { m_ProgressBar = value; }
    }

    /// <summary>
    /// Label, kde se zobrazuje text, kde se vypis aktualni akce.
    /// </summary>
    public Label StatusLabel
    {
      get { return m_StatusLabel; }
      set { m_StatusLabel = value; }
    }

    /// <summary>
    /// TabControl, kde jsou jednotlive karty analyzeru.
    /// </summary>
    public TabControl DisplayTab
    {
      get { return m_AnalyzerTab; }
      set { m_AnalyzerTab = value; }
    }
    /// <summary>
    /// TabControl, kde jsou jednotlive nastaveni analyzeru.
    /// </summary>
    public TabControl SettingsTab
    {
      get { return m_AnalyzerSettingsTab; }
      set { m_AnalyzerSettingsTab = value; }
    }

    public ListView SettingsListView
    {
      get { return m_AnalyzerSettingsListView; }
      set { 
        // Each assignment of a non-null list view hooks selection, which switches the settings
        // tab, and checking, which saves settings.
        m_AnalyzerSettingsListView = value;

        if (m_AnalyzerSettingsListView != null)
        {
          m_AnalyzerSettingsListView.SelectedIndexChanged += new EventHandler(m_AnalyzerSettingsListView_SelectedIndexChanged);
          m_AnalyzerSettingsListView.ItemChecked += new ItemCheckedEventHandler(m_AnalyzerSettingsListView_ItemChecked);
        }
      }
    }
    #endregion

    public string ActFile
    {
      get {
        // The current file is reported only in FromFile mode; in other modes the caller gets null.
        if (m_Preferences.m_Mode != TraceAnalyzerMode.FromFile)
          return null;
        return m_ActFile;
      }
    }
    public bool IsDb
    {
      // Depends on the static current database of DbMain, not on any state of this manager.
      get { return DbMain.m_ActDb != null; }
    }

    public TraceAnalyzerMode Mode
    {
      get {return m_Preferences.m_Mode;}
    }

    /// <summary>
    /// Maps an analyzer type to its list item, whose check state marks the analyzer active.
    /// SetSettingsControls fills it; SaveSettings, LoadChildSettings and the dependency computation
    /// in Start read it.
    /// </summary>
    public Dictionary<Type, SettingsListItem> m_ActiveAnalyzers = new Dictionary<Type, SettingsListItem>();

    public TraceAnalyzerManager()
    {
      m_PermittedModes = 0;
      m_AllAddress = new TraceAddressCollection(this);
      m_Settings = m_AdvancedSettings = new TraceAnalyzerControl(this);
      // Only RoutingAnalyzer is registered here. Further AddAnalyzerChild calls must come before
      // Initialize, because SetSettingsControls builds pages only for the analyzers present at
      // that time.
      AddAnalyzerChild(typeof(RoutingAnalyzer));
     
      m_Running = false;
      m_Timer = new Timer();
      m_Timer.Tick += new EventHandler(m_Timer_Tick);

      // Retranslates tab captions and control texts whenever the language changes.
      CommonUtils.National.OnLanguageChanged += new CommonUtils.National.LanguageChanged(National_OnLanguageChanged);

      m_ReadDbTimer = new Timer();
      m_ReadDbTimer.Tick += new EventHandler(m_ReadDbTimer_Tick);
      // TimerReadDone starts this timer and its first tick stops it and calls ReadDone. Analysis
      // therefore starts once, 200 ms later, from a UI timer tick instead of from inside the
      // accessor's completion callback.
      m_ReadDbTimer.Interval = 200;
    }

    void National_OnLanguageChanged(string lang_id)
    {
      // Start calls this with null right after building the display tabs, so the new captions get
      // translated text.
      foreach ( TraceAnalyzer child in m_AllChilds )
      {
        if ( child.SettingsControl != null )
        {
          SetParentControlText(child.SettingsControl);
          CommonUtils.National.SetTexts(child.SettingsControl);
        }

        if ( child.DisplayControl != null )
        {
          SetParentControlText(child.DisplayControl);
          CommonUtils.National.SetTexts(child.DisplayControl);
        }
      }
    }

    private void SetParentControlText(TraceAnalyzerControl ctrl)
    {
        if ( ctrl != null 
          && ctrl.Tag != null 
          && ctrl.Tag is string 
          && ctrl.m_Parent != null )
        {
            // The control's Tag is used as a text key, and m_Parent is the TabPage that hosts the
            // control; the page caption gets the translation.
            ctrl.m_Parent.Text = CommonUtils.National.GetText((string)ctrl.Tag);
        }
    }

    #region Status, progress

    private void SetStatus(string status)
    {
        if (m_StatusLabel != null)
        {
            m_StatusLabel.Text = status;
            // Refresh repaints at once, so the status text shows even when a long analysis loop
            // follows on the same thread.
            m_StatusLabel.Refresh();
        }
    }

    #endregion

    #region Settings

    #region SettingscontorMenuItems

    private void CreateActiveCheckBox(TraceAnalyzer analyzer, SettingsListItem item)
    {
        // Dictionary.Add throws on a duplicate type, so each analyzer type can be registered only
        // once per rebuild; SetSettingsControls clears the map first.
        m_ActiveAnalyzers.Add(analyzer.GetType(), item);
    }

    #endregion

    private void SetSettingsControls()
    {
      // Rebuilds the settings list and settings pages for every registered analyzer. The list view
      // must already be assigned, because it is used without a null check.
      m_ActiveAnalyzers.Clear();
      m_AnalyzerSettingsListView.Items.Clear();

      m_SettingsTabPages.Clear();

      // odpojit zpracovani udalosti
      m_AnalyzerSettingsListView.ItemChecked -= m_AnalyzerSettingsListView_ItemChecked;
 
      foreach (TraceAnalyzer analyzer in m_AllChilds)
      {
        if ( m_AnalyzerSettingsTab != null )
        {
          SettingsListItem item = new SettingsListItem(analyzer.m_Text);

          if ( analyzer.m_SettingsType != null )
          {
            // A page is added with its index as placeholder text and then fetched as the last
            // page. Its caption becomes the translated Tag of the control, or "Analyzer N" when
            // Tag is null, where N is the new page count; the third page, for example, becomes
            // "Analyzer 3".
            m_AnalyzerSettingsTab.TabPages.Add(m_AnalyzerSettingsTab.TabPages.Count.ToString());
            TabPage tp = m_AnalyzerSettingsTab.TabPages[m_AnalyzerSettingsTab.TabPages.Count - 1];
            // The settings type needs a public constructor that takes a TraceAnalyzerManager;
            // otherwise GetConstructor returns null and the Invoke call fails.
            ConstructorInfo ci = analyzer.m_SettingsType.GetConstructor(new Type[] { typeof(TraceAnalyzerManager) });
            TraceAnalyzerControl ctrl = (TraceAnalyzerControl)ci.Invoke(new object[] {this});

            // The control is initialized before it is linked to its analyzer; SetAnalyzer runs
            // only after m_TraceAnalyzer is set.
            ctrl.Init();

            analyzer.SettingsControl = ctrl;
            ctrl.m_TraceAnalyzer = analyzer;
            ctrl.SetAnalyzer();

            m_AnalyzerSettingsTab.TabPages[m_AnalyzerSettingsTab.TabPages.Count - 1].Text = analyzer.SettingsControl.Tag == null ? "Analyzer " + m_AnalyzerSettingsTab.TabPages.Count.ToString() : CommonUtils.National.GetText(analyzer.SettingsControl.Tag.ToString());

            analyzer.SettingsControl.Dock = DockStyle.Fill;
            analyzer.SettingsControl.m_Parent = m_AnalyzerSettingsTab.TabPages[m_AnalyzerSettingsTab.TabPages.Count - 1];

            analyzer.SettingsControl.Parent = tp;
            analyzer.SettingsControl.Dock = DockStyle.Fill;

            CommonUtils.National.SetTexts(analyzer.SettingsControl);

            CreateActiveCheckBox(analyzer, item);
            m_AnalyzerSettingsListView.Items.Add(item);

            // m_Text is the key that links a list item to its tab page. A duplicate text throws,
            // but only after the page and the list item have already been added.
            if (m_SettingsTabPages.ContainsKey(analyzer.m_Text))
            {
              throw new SystemException(String.Format("Text of analyser '{0}' cannot be set to '{1}', because another analyser Text is set to same value. ", analyzer.ToString(),analyzer.m_Text));
            }
            m_SettingsTabPages.Add(analyzer.m_Text, tp);
          }
          else
          {
            // An analyzer without a settings type still gets an empty page and an entry in
            // m_ActiveAnalyzers, but no list item and no entry in m_SettingsTabPages.
            m_AnalyzerSettingsTab.TabPages.Add(m_AnalyzerSettingsTab.TabPages.Count.ToString());
            CreateActiveCheckBox(analyzer, item);
          }
        }
      }

      if (m_AnalyzerSettingsTab.TabPages.Count > 0)
      {
        m_AnalyzerSettingsTab.SelectedTab =  m_AnalyzerSettingsTab.TabPages[0];
        m_AnalyzerSettingsListView.Items[0].Selected = true;
      }

      // The handler is attached again only after the list is complete, so filling the list does
      // not trigger SaveSettings.
      m_AnalyzerSettingsListView.ItemChecked += m_AnalyzerSettingsListView_ItemChecked;
    }

    private void SetDisplayControls()
    {
      // Display tabs are rebuilt from scratch for the planned analyzers only, and the display type
      // has the same constructor requirement as the settings type.
      m_AnalyzerTab.TabPages.Clear();
        
      foreach (TraceAnalyzer analyzer in m_PlannedChilds)
      {
        if ( analyzer.m_DisplayType != null )
        {
          // vytvorit control.
          ConstructorInfo ci = analyzer.m_DisplayType.GetConstructor(new Type[] { typeof(TraceAnalyzerManager) });
          TraceAnalyzerControl ctrl = (TraceAnalyzerControl)ci.Invoke(new object[] { this });
          analyzer.DisplayControl = ctrl;

          // pridat do stranky
          if ( ctrl != null && m_AnalyzerTab != null )
          {
            m_AnalyzerTab.TabPages.Add(m_AnalyzerTab.TabPages.Count.ToString());
            m_AnalyzerTab.TabPages[m_AnalyzerTab.TabPages.Count - 1].Text = ctrl.Tag == null ? "Analyzer " + m_AnalyzerTab.TabPages.Count.ToString() : CommonUtils.National.GetText(ctrl.Tag.ToString());
            ctrl.Parent = m_AnalyzerTab.TabPages[m_AnalyzerTab.TabPages.Count - 1];
            ctrl.Dock = DockStyle.Fill;
            ctrl.m_TraceAnalyzer = analyzer;

            analyzer.DisplayControl.m_Parent = m_AnalyzerTab.TabPages[m_AnalyzerTab.TabPages.Count - 1];
          }
        }
      }
    }
    #endregion

    #region PlannedChilds
    private void InitChilds()
    {
      // Every Start gives each analyzer the current accessor and a new dependency object before
      // its Init, so the dependency computation that follows starts from fresh state.
      foreach ( TraceAnalyzer analyzer in m_AllChilds )
      {
        analyzer.m_Accessor = this.m_Accessor;
        analyzer.Dependencies = new TraceAnalyzerDependencies();

        analyzer.Init();
      }
    }
    #endregion

    #region Settings
    public void SaveSettings()
    {
      if ( SettingsChanged != null )
      {
        // Subscribers are notified before the interval and the active list are rebuilt.
        SettingsChanged(m_Preferences);
      }

      // The interval is stored in seconds and the timer uses milliseconds; 5 becomes 5000.
      m_Timer.Interval = m_Preferences.m_Interval * 1000;

      // The active list is rebuilt from the check state of each analyzer's list item and stored as
      // the type name with a flag.
      m_Preferences.m_Actives.Clear();
      foreach ( TraceAnalyzer analyzer in m_AllChilds )
      {
        SettingsListItem item = null;
        m_ActiveAnalyzers.TryGetValue(analyzer.GetType(), out item);
        // An Index of -1 means the item is not in a list view, which is the case for analyzers
        // without a settings page, so those get no entry.
        if ( item.Index != -1 )
        {
          if ( item == null )
          {
            m_Preferences.m_Actives.Add(new ActiveDef(analyzer.GetType().ToString(), true));
          }
          else
          {
            m_Preferences.m_Actives.Add(new ActiveDef(analyzer.GetType().ToString(), item.Checked));
          }
        }
      }

      try
      {
        // FileMode.Create overwrites any existing file. Any exception while writing is swallowed,
        // so a failed save leaves only the in-memory preferences changed.
        string config_file = WrapperMain.m_AppStorage.GetConfigFilePath(m_IniFileName);

          XmlSerializer s = new XmlSerializer(typeof(TraceAnalyzerManagerPref));
          Stream str = new FileStream(config_file, FileMode.Create);
          s.Serialize(str, m_Preferences);
          str.Close();
      }
      catch { }

      // The reader is chosen again because the mode may have changed.
      InitReader();
    }

    /// <summary>
    /// A missing or unreadable file leaves m_Preferences as it was, and defaults are created only
    /// if it is still null.
    /// </summary>
    public void LoadSettings()
    {
      XmlSerializer s = new XmlSerializer(typeof(TraceAnalyzerManagerPref));
      Stream str = null;
      try
      {
         string config_file = WrapperMain.m_AppStorage.GetConfigFilePath(m_IniFileName);
            str = new FileStream(config_file, FileMode.Open, FileAccess.Read);
            m_Preferences = (TraceAnalyzerManagerPref)s.Deserialize(str);
      }
      catch { }
      finally
      {
        if ( str != null ) str.Close();
      }

      if (m_Preferences == null)
        m_Preferences = new TraceAnalyzerManagerPref();

      m_Timer.Interval = m_Preferences.m_Interval * 1000;
      // Resetting to 0 turns off the upper time cutoff in AnalyzeChilds.
      m_Preferences.m_LastCounter = 0;

      // Both settings references point to one control, so this Init runs twice on it.
      m_Settings.Init();
      m_AdvancedSettings.Init();

      if ( SettingsChanged != null )
      {
        SettingsChanged(m_Preferences);
      }

      InitReader();
    }
    #endregion

    void m_Timer_Tick(object sender, EventArgs e)
    {
      // Repaints the planned analyzers every m_Interval seconds while OnTheFly mode is running.
      AnalyzeDisplay();
    }

    #region Modes
    /// <summary>
    /// Number of records already analyzed in OnTheFly mode; ClearRecords and Initialize reset it.
    /// </summary>
    int m_TraceRecCount = 0;
    bool m_Running = false;
    Timer m_Timer;
    public Timer m_ReadDbTimer;

    void m_ReadDbTimer_Tick(object sender, EventArgs e)
    {
      m_ReadDbTimer.Stop();
      ReadDone();
    }

    #region ITraceChild
    void ITraceChild.AddRecords()
    {
      // Records are analyzed only while running and only in OnTheFly mode.
      if (!m_Running)
        return;

      if (m_Preferences.m_Mode == TraceAnalyzerMode.OnTheFly)
      {
        // Only the records added since the last call are analyzed: with 120 already seen and 150
        // now present, indices 120 to 149 are processed and the count becomes 150.
        int start = m_TraceRecCount;
        int end = Records.Count;

        AnalyzeChilds(Records, start, end);
        m_TraceRecCount = Records.Count;
      }
    }

    void ITraceChild.ClearRecords()
    {
      // The counter is reset even when nothing is running. A FromFile run is not stopped, because
      // it reads files and not these records.
      m_TraceRecCount = 0;

      if (!m_Running || m_Preferences.m_Mode == TraceAnalyzerMode.FromFile)
        return;

      Stop();

      SetStatus(CommonUtils.National.GetText("WRAPPER_TRACE_ANALYZER_STOPPED"));
      StopAnalyze();
    }

    void ITraceChild.Init(TracePrint.TraceMain trace_main)
    {
      Initialize(trace_main);
    }

    void ITraceChild.ModeChanged(DbMode Mode)
    {
      // A new accessor is created while a database is open, otherwise it is cleared.
      if (this.IsDb)
      {
        m_Accessor = new DbAccessor();
      }
      else
        m_Accessor = null;

      // Online allows all three modes; the offline modes allow only FromFile and Once.
      switch (Mode)
      {
        case DbMode.Online:
          SetPermittedModes(TraceAnalyzerMode.FromFile, TraceAnalyzerMode.Once, TraceAnalyzerMode.OnTheFly);
          break;
        case DbMode.OfflineConnected:
        case DbMode.OfflineTrace:
        case DbMode.Offline:
          SetPermittedModes(TraceAnalyzerMode.FromFile, TraceAnalyzerMode.Once);
          break;
      }

      // A running analysis is stopped, and ModeChanged is raised only in that case.
      if ( m_Running )
      {
        Stop();
        
        if ( ModeChanged != null )
        {
          ModeChanged();
        }
      }
      
    }

    void ITraceChild.InfoEvent(ITraceMainInfoEventType infoEventType, object[] pars)
    {
    }
    #endregion

    internal void AddAnalyzerChild(Type child)
    {
      // Only direct subclasses of TraceAnalyzer pass this check, and a deeper subclass is
      // rejected. The type also needs a public parameterless constructor.
      if ( child.BaseType != typeof(TraceAnalyzer) )
        throw new SystemException(String.Format("Type '{0}' does not inherites from TraceAnalyzer class.", child.ToString()));

      ConstructorInfo ci = child.GetConstructor(new Type[] { });

      TraceAnalyzer ta = (TraceAnalyzer)ci.Invoke(new object[] { });

      ta.m_Tm = this;

      m_AllChilds.Add(ta);
    }

    #endregion

    public void AnalyzeChilds(ITraceRecordsContainer records, int start_index, int end_index)
    {
      // end_index is exclusive.
      for ( int i = start_index; i < end_index; i++ )
      {
        if ( m_Preferences.m_Mode == TraceAnalyzerMode.Once )
        {
          // In Once mode the bar advances by 10 every tenth record. With 25 records it goes 10,
          // 20, then 25, because AddProgressBar clamps to the maximum.
          if ( i % 10 == 0 )
            AddProgressBar(10);
        }

        // The first record whose Time exceeds a non-zero m_LastCounter ends the whole loop, and
        // later records are not examined.
        if ( m_Preferences.m_LastCounter != 0 && records[i].Time > m_Preferences.m_LastCounter )
          return;

        // Both bounds are inclusive and a zero bound means open; with from 100 and to 0, every
        // record at time 100 or later passes. With m_TimeActive off, every record passes.
        if ( !m_Preferences.m_TimeActive || ((m_Preferences.m_TimeFrom == 0 || records[i].Time >= m_Preferences.m_TimeFrom) && (m_Preferences.m_TimeTo == 0 || records[i].Time <= m_Preferences.m_TimeTo)) )
          AnalyzeOneRecord(records[i]);
      }
    }

    void AnalyzeOneRecord(TraceRecordBase Rec)
    {
      // An analyzer with null m_TraceIds receives nothing; an empty id collection receives every
      // record.
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        if ( analyzer.m_TraceIds == null )
          continue;

        if ( analyzer.m_TraceIds.Count == 0 || analyzer.m_TraceIds.Filter(Rec.Id) == true)
        {
          // A callback registered for the record id takes precedence over the general Analyze
          // method.
          OnTraceRecord cb = analyzer.GetTraceIdCallback(Rec.Id);
          if ( cb != null )
          {
            cb(Rec);
          }
          else
            analyzer.Analyze(Rec);
        }
      }
    }

    void AnalyzeDisplay()
    {
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        // The analyzer updates itself before its display control is repainted.
        analyzer.Display();
        if ( analyzer.DisplayControl != null )
        {
          analyzer.DisplayControl.Display();
        }
      }
    }

    private void LoadChildSettings()
    {
      // The handler is detached so that restoring check states below does not trigger
      // SaveSettings.
      this.m_AnalyzerSettingsListView.ItemChecked -= this.m_AnalyzerSettingsListView_ItemChecked;

        foreach (TraceAnalyzer child in m_AllChilds)
        {
            if (child.PreferencesType != null)
            {
                object settings = null;
                string name = TraceAnalyzer.GetName(child);
                // A child whose name is null ends the loop, so the children after it are not
                // loaded.
                if (name == null)
                    break;

                // Each analyzer has its own preferences file named after it with an .xml
                // extension.
                string path = WrapperMain.m_AppStorage.GetConfigFilePath(name + ".xml");
                CommonUtils.Serializer.Deserialize(child.PreferencesType,
                                                   path, 
                                                   out settings);

                child.LoadSettings(settings);
                // m_LoadingSettings is true only while the control's LoadSettings runs.
                child.SettingsControl.m_LoadingSettings = true;
                child.SettingsControl.LoadSettings();
                child.SettingsControl.m_LoadingSettings = false;

          // The check state is restored only for children that have a PreferencesType.
          bool state = ActiveDef.GetState(m_Preferences.m_Actives, child.GetType().ToString());
          SettingsListItem item = null;
          m_ActiveAnalyzers.TryGetValue(child.GetType(), out item);
          if ( item != null )
          {
            item.Checked = state;
          }

          
        }
      }

      this.m_AnalyzerSettingsListView.ItemChecked += this.m_AnalyzerSettingsListView_ItemChecked;
    }

    internal void ReadDbColumns(List<TraceAnalyzer.DbTableDef> defs, 
      List<String> tables, 
      List<String> columns)
    {
      // tables and columns are parallel lists. A repeated table merges its column lists without
      // duplicates: "x,y" followed by "y,z" gives "x,y,z". Matching is exact text, so names with
      // spaces count as different columns.
      foreach ( TraceAnalyzer.DbTableDef def in defs)
      {
        int idx = -1;
        if ( (idx = tables.IndexOf(def.m_Table)) < 0 )
        {
          tables.Add(def.m_Table);
          columns.Add(def.m_Columns);
        }
        else
        {
          string tbl_def = columns[idx];
          string[] tbl = def.m_Columns.Split(',');
          foreach ( string col in tbl )
          {
            if ( Array.IndexOf(tbl_def.Split(','), col) < 0 )
            {
              tbl_def = tbl_def + "," + col;
            }
          }
          columns[idx] = tbl_def;
        }
      }
    }

    internal void ReadFromDb(List<string> tables, List<string> columns, WrapperVoidDel readDone)
    {
      // readDone is handed to the accessor at Begin; each table is read with its merged column
      // list before End.
      this.m_Accessor.Begin(readDone);

      for ( int i = 0; i < tables.Count; i++ )
      {
        this.m_Accessor.ReadColumns(tables[i], columns[i]); ;
      }

      this.m_Accessor.End();
    }

    /// <summary>
    /// Nacteni DB sloupcu pri startu analyzeru
    /// </summary>
    private void ReadChildDbColumns()
    {
      // Without an accessor, or with database use switched off, ReadDone runs at once and
      // synchronously. When no table is needed it does the same; otherwise ReadDone starts later
      // through TimerReadDone and the timer.
      if ( this.m_Accessor == null || !this.m_Preferences.m_UseDb )
      {
        ReadDone();
        return;
      }

      List<String> tables = new List<string>();
      List<String> columns = new List<string>();

      foreach (TraceAnalyzer child in m_PlannedChilds)
      {
        if ( child.m_DbTables != null ) 
          ReadDbColumns(child.m_DbTables, tables, columns);
      }

      if ( tables.Count == 0 )
      {
        ReadDone();
        return;
      }

      ReadFromDb(tables, columns, TimerReadDone);
    }

    /// <summary>
    /// Nacteni DB sloupcu pro nastaveni analyzeru
    /// </summary>
    private void ReadSettingsDbColumns()
    {
      // This read only supplies data to the settings controls through ReadSettingsDbColumnsDone
      // and never starts a run.
      if ( this.m_Accessor == null || !this.m_Preferences.m_UseDb )
      {
        return;
      }

      List<String> tables = new List<string>();
      List<String> columns = new List<string>();

      foreach (TraceAnalyzer child in m_AllChilds)
      {
        if ( child.SettingsControl != null && child.SettingsControl.m_DbTables != null )
          ReadDbColumns(child.SettingsControl.m_DbTables, tables, columns);
      }

      if ( tables.Count == 0 )
      {
        return;
      }

      ReadFromDb(tables, columns, ReadSettingsDbColumnsDone);
    }

    /// <summary>
    /// DB data je zadana. Start analyzeru.
    /// </summary>
    void TimerReadDone()
    {
      // Defers ReadDone to the next tick of the 200 ms timer.
      m_ReadDbTimer.Start();
    }

    void ReadSettingsDbColumnsDone()
    {
      foreach (TraceAnalyzer child in m_AllChilds)
      {
        // Only the settings controls that asked for tables receive the accessor.
        if ( child.SettingsControl != null && child.SettingsControl.m_DbTables != null )
          child.SettingsControl.OnDbDataReaded(m_Accessor);
      }
    }

    #region Traceprint

    public void InitFromForm(TracePrint.TraceMain trace_main)
    {
      // Restricts the modes to FromFile and forces that mode. The change reaches the file only on
      // the next SaveSettings.
      Initialize(trace_main);
      SetPermittedModes(TraceAnalyzerMode.FromFile);
      m_Preferences.m_Mode = TraceAnalyzerMode.FromFile;
    }

    void Initialize(TracePrint.TraceMain trace_main)
    {
      m_ITrace = trace_main;
      m_TraceRecCount = 0;
      // Settings controls must exist before LoadSettings calls Init on settings and before
      // LoadChildSettings uses each SettingsControl and list item.
      SetSettingsControls();

      LoadSettings();
      LoadChildSettings();
    }

    public event OnModeChanged ModeChanged;
    public event OnStarted Started;

    public void Start()
    {
      // InitChilds runs first so that Compute sees fresh dependencies.
      InitChilds();

      m_PlannedChilds.Clear();
      TraceAnalyzerDependencies.Compute(m_AllChilds, m_PlannedChilds, m_ActiveAnalyzers, IsDb);
      // With no planned analyzer, Start returns without any message and nothing runs.
      if ( m_PlannedChilds.Count == 0)
        return;

      m_AllAddress.Flush();

      SetDisplayControls();
      National_OnLanguageChanged(null);
      ReadChildDbColumns();
    }

    void ReadDone()
    {
      m_AnalyzerTab.Refresh();
      m_AnalyzerTab.Parent.Refresh();

      // m_Running is set before the analyzers start, so AddRecords is accepted from here on.
      m_Running = true;
      SetChildActFileName(null);
      SetStatus(CommonUtils.National.GetText("WRAPPER_TRACE_ANALYZER_RUNNING"));

      if ( Started != null )
        Started();

      StartAnalyze();

      if (m_Preferences.m_Mode == TraceAnalyzerMode.FromFile)
      {
        // FromFile and Once run to completion inside this call and end with m_Running false and a
        // final repaint. OnTheFly stays running and repaints on the timer.
        LoadFromFiles();
        m_Running = false;
        AnalyzeDisplay();
        SetStatus(CommonUtils.National.GetText("WRAPPER_TRACE_ANALYZER_FINISHED"));
      }
      else if (m_Preferences.m_Mode == TraceAnalyzerMode.Once)
      {
        RefreshChild();
        SetChildEnabled(false);
        // The maximum is the record count, which matches the steps that AnalyzeChilds adds.
        ShowProgressBar(Records.Count);
        AnalyzeChilds(Records, 0, Records.Count);
        SetChildEnabled(true);
        m_Running = false;
        AnalyzeDisplay();
        SetStatus(CommonUtils.National.GetText("WRAPPER_TRACE_ANALYZER_FINISHED"));
      }
      else
      {
        HideProgressBar();
        m_Timer.Start();
      }
    }

    public void Stop()
    {
      // Only the flag and the repaint timer are stopped; analyzers are stopped through
      // StopAnalyze.
      m_Running = false;
      m_Timer.Stop();
    }
    #endregion

    public void SetAnalyzeMode(TraceAnalyzerMode Mode)
    {
      // The new mode is saved at once, and SaveSettings also picks the matching reader.
      m_Preferences.m_Mode = Mode;
      this.SaveSettings();
    }

    public void LoadDbSettings()
    {
      ReadSettingsDbColumns();
    }

    #region IForm

    void LoadFromFiles()
    {
        // The list is sorted in place inside the preferences, so the next save writes it in sorted
        // order. The bar advances by one per file.
        m_Preferences.m_OfflineFiles.Sort();

        ShowProgressBar(m_Preferences.m_OfflineFiles.Count);
      for ( int i = 0; i < m_Preferences.m_OfflineFiles.Count; i++ )
      {
        m_ActFile = m_Preferences.m_OfflineFiles[i];
        SetChildActFileName(m_ActFile);
        ReadTraceFromFile(m_ActFile);
        IncProgressBar();
      }

      m_ActFile = null;
    }

    void SetChildActFileName(string file_name)
    {
      foreach ( TraceAnalyzer analyzer in m_AllChilds )
      {
        analyzer.m_ActFileName = file_name;
      }
    }

    void StopAnalyze()
    {
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        analyzer.Stop();
      }
    }

    void StartAnalyze()
    {
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        analyzer.Start();
      }
    }

    void SetChildEnabled(bool Enabled)
    {
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        if ( analyzer.DisplayControl != null )
        {
          analyzer.DisplayControl.Enabled = Enabled;
        }
      }
    }

    /// <summary>
    /// Keyed by analyzer m_Text; only analyzers that have a settings page are entered.
    /// </summary>
    Dictionary<String, TabPage> m_SettingsTabPages = new Dictionary<string, TabPage>();

    void RefreshChild()
    {
      foreach ( TraceAnalyzer analyzer in m_PlannedChilds )
      {
        if ( analyzer.DisplayControl != null )
        {
          analyzer.DisplayControl.Refresh();
        }
      }
    }

    void ShowProgressBar(int max)
    {
      if (m_ProgressBar == null)
        return;

      m_ProgressBar.Maximum = max;
      m_ProgressBar.Value = 0;
      m_ProgressBar.Visible = true;
    }

    void IncProgressBar()
    {
      if (m_ProgressBar != null)
      {
        m_ProgressBar.Value += 1;
        m_ProgressBar.Parent.Refresh();
      }
    }

    void AddProgressBar(int add)
    {
      if (m_ProgressBar != null)
      {
        // The step is cut so Value never exceeds Maximum: at 95 of 100, adding 10 adds only 5.
        m_ProgressBar.Value += (m_ProgressBar.Value + add > m_ProgressBar.Maximum) ? m_ProgressBar.Maximum - m_ProgressBar.Value : add;
      }
    }

    void HideProgressBar()
    {
      if (m_ProgressBar != null)
      {
        m_ProgressBar.Hide();
      }
    }

    void SetPermittedModes(params TraceAnalyzerMode[] modes)
    {
      // The mask is rebuilt from the modes passed in, and the settings control then updates its
      // mode choice.
      m_PermittedModes = 0;

      foreach (TraceAnalyzerMode mode in modes)
      {
        m_PermittedModes |= (int)mode;
      }

      m_Settings.SetTraceAnalyzerMode();
      m_AdvancedSettings.SetTraceAnalyzerMode();
    }

    #endregion

    void m_AnalyzerSettingsListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      if ( this.m_AnalyzerSettingsListView.SelectedItems != null && this.m_AnalyzerSettingsListView.SelectedItems.Count > 0 )
      {
        // Every list item has a page under its m_Text, because items are added to the list only
        // together with a page.
        TabPage tp = m_SettingsTabPages[((SettingsListItem)m_AnalyzerSettingsListView.SelectedItems[0]).m_Text];
        m_AnalyzerSettingsTab.SelectedTab = tp;
      }
    }

    void m_AnalyzerSettingsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      this.SaveSettings();
    }

    #region TraceAnalyzerInterface

    #region Numbers

    public string PrintNum(int Num)
    {
      // The default hex format is lowercase with no prefix: 255 prints "ff" under ForceHex,
      // otherwise "255".
      return PrintNum(Num, "{0:x}");
    }
    public string PrintNum(int Num, string HexFormat)
    {
      string format = "";

      // -1 stands for "no value" and prints as an empty string.
      if (Num == -1)
        return "";

      if (m_ITrace.NumFormat == TraceNumFormat.ForceHex)
      {
        format = HexFormat;
      }
      else
        format = "{0}";

      return String.Format(format, Num);
    }

    public int GetNum(string Num)
    {
      // Null, empty and unparsable input all return -1. Under ForceHex "ff" gives 255, but "0xff"
      // is rejected because AllowHexSpecifier accepts no prefix.
      if (Num == null || Num == "")
        return -1;

      try
      {
        if (m_ITrace.NumFormat == TraceNumFormat.ForceHex)
        {
          return int.Parse(Num, NumberStyles.AllowHexSpecifier);
        }
        else
          return int.Parse(Num);
      }
      catch
      {
        return -1;
      }
    }

    #endregion

    #region Time

    public string FormatTraceTime(uint Time, TracePrintTimeFormat Type)
    {
      // Times are relative to the start time of the trace.
      return TraceTimePrint.FormatTraceTime(Time, m_ITrace.GetStartTime(), Type);
    }

    public uint ParseTraceTime(string Time, TracePrintTimeFormat Type)
    {
      return TraceTimePrint.ParseTraceTime(Time, m_ITrace.GetStartTime(), Type);
    }

    #endregion

    public int GetTraceIdFromString(string id)
    {
      return m_ITrace.GetTraceIdFromString(id);
    }

    #region Reader
    /// <summary>
    /// Set by InitReader on every load and save: the online reader for OnTheFly and Once, a new
    /// reader for FromFile.
    /// </summary>
    object Reader;
    void InitReader()
    {
          switch (m_Preferences.m_Mode)
          {
              case TraceAnalyzerMode.OnTheFly:
              case TraceAnalyzerMode.Once:
                  Reader = m_ITrace.GetOnlineReader();
                  break;
              case TraceAnalyzerMode.FromFile:
                  Reader = m_ITrace.GetNewReader();
                  break;
          }
    }

    void ReadTraceFromFile(string FileName)
    {
      // Each record read goes straight to AnalyzeOneRecord, without the time filter and
      // m_LastCounter cutoff of AnalyzeChilds.
      m_ITrace.ReadTraceFile(FileName, Reader, AnalyzeOneRecord);
    }

    #endregion

    #region Printf

    public void Print(TraceRecordBase Rec, bool print, bool addr)
    {
      m_ITrace.PrintRecord(Rec, print, addr);
    }

    public string[] Lines
    {
      get { return m_ITrace.Lines; }
    }

    public int LinesCount
    {
      get { return m_ITrace.LinesCount; }
    }

    #endregion

    ITraceRecordsContainer Records
    {
      // Valid only after Initialize has set m_ITrace.
      get { return m_ITrace.Records; }
    }

    TracePrint.TraceMain m_ITrace; // ITracePrint

    public TraceNumFormat NumFormat
    {
      get
      {
        return m_ITrace.NumFormat;
      }
    }

    #endregion

    /// <summary>
    /// Keeps the untranslated key in m_Text, which is used to look up tab pages, while Text shows
    /// the translation and is refreshed on each language change.
    /// </summary>
    public class SettingsListItem :
    System.Windows.Forms.ListViewItem
    {
      public string m_Text;

      public SettingsListItem( string text )
      {
        if ( string.IsNullOrEmpty(text) )
        {
          // Empty text is rejected with the same exception as null.
          throw new ArgumentNullException("Parameter 'text' cannot be null or empty.");
        }

        this.Text = CommonUtils.National.GetText( text );
        this.m_Text = text;

        CommonUtils.National.OnLanguageChanged += new CommonUtils.National.LanguageChanged(
          National_OnLanguageChanged );
        ImageIndex = 0;
      }

      private void National_OnLanguageChanged(string lang_id)
      {
        this.Text = CommonUtils.National.GetText( this.m_Text );
      }
    }

  }
}
