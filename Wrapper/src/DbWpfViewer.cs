/*
 * Holds the database viewer's user preferences and a WPF user control that hosts the Windows Forms
 * DbViewer. The preference classes use public fields and parameterless constructors, the shape
 * XmlSerializer needs. DbViewerPref keeps table visibility as a list in which null means every
 * table is shown, and DbTableFilterSettings stores a named set of active tables.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System;

namespace Wrapper
{
    [Serializable]
 public class DbTableFilterSettings
 {
   public string m_Name;
   public List<String> m_ActTables;

   public DbTableFilterSettings()
   {
     m_ActTables = new List<string>();
   }
 }

    [Serializable]
  public class DbViewerPref
  {
    public bool m_AutoLoad;
    public bool m_ToolVisible;
    public List<String> m_RowsHistory;
    public List<String> m_ColumnsHistory;
    /// <summary>
    /// Null means all tables are visible; the constructor leaves it null, so fresh preferences show
    /// every table.
    /// </summary>
    public List<String> m_ActTables;
    public int m_FilterX;
    public int m_FilterY;
    public int m_FilterSizeX;
    public int m_FilterSizeY;

    public List<DbTableFilterSettings> m_TableFilterSettings;
    public string m_ActFilterSettings;
    public int m_VolatileRefresh;
      
    public DbViewerPref()
    {
      m_RowsHistory = new List<string>();
      m_ColumnsHistory = new List<string>();
      m_AutoLoad = true;
      m_FilterX = 50;
      m_FilterY = 50;
      m_FilterSizeX = 300;
      m_FilterSizeY = 300;
      m_TableFilterSettings = new List<DbTableFilterSettings>();
      m_VolatileRefresh=0;
    }

    // Pokud je null, tak jsou vsechny viditelne
    public bool GetTableVisibility( string name )
    {
      if (m_ActTables == null)
        return true;
      return m_ActTables.Contains( name ); 
    }

    public void SetTableVisibility( string name , bool visible )
    {
      // Starting from null (all visible), the first call switches to an explicit list. After
      // SetTableVisibility("A", true) only A is visible, and after SetTableVisibility("A", false)
      // no table is.
      if (m_ActTables == null)
        m_ActTables = new List<string>(); 
	    // Removing first keeps each name at most once when visible is true.
	    m_ActTables.Remove( name );
      if (visible)
        m_ActTables.Add( name );          
    }

    public void SetTableVisibilityAll()
    {
      // Null and an empty list differ: null shows all tables, while the empty list set by
      // SetTableVisibilityAllNone shows none.
      m_ActTables = null; 
    }

    public void SetTableVisibilityAllNone()
    {
      m_ActTables = new List<string>(); 
    }
  }

    /// <summary>
    /// Interaction logic for DbWpfViewer.xaml
    /// </summary>
    public partial class DbWpfViewer : UserControl
    {
        internal DbViewer m_DbViewer;

        public DbWpfViewer()
        {
            // InitializeComponent must run first, because the DbViewer setter writes to
            // windowsFormsHost1, which InitializeComponent creates.
            InitializeComponent();
            this.DbViewer = new DbViewer();
        }

        public DbViewer DbViewer
        {
            get { return m_DbViewer; }
            // Setting the property also replaces the hosted child, so the host shows whatever
            // viewer is stored in m_DbViewer.
            set
            {
                m_DbViewer = value;
                windowsFormsHost1.Child = m_DbViewer;
            }
        }
    }
}
