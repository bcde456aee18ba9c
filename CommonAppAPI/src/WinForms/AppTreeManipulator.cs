/*
 * Adapts the tree manipulator for the application's navigation tree. Selecting a node records its
 * text as the start view in the shared preferences, and F1 opens help for the selected node's
 * text. A control definition is visible only when its mode flags contain the bit for the wrapper's
 * current mode.
 */
using CommonUtils.Navigator;
using System.Windows.Forms;
using CommonAppAPI;

using Wrapper;

namespace CommonAppAPI.WinForms
{
    public class AppTreeManipulator : DbBasicViewTreeManipulator
    {
        public AppTreeManipulator(CommonNavigator navigator, TreeView treeView, LogicStructure structure)
            : base(navigator, treeView, structure)
        {
            m_TreeView.KeyDown += new KeyEventHandler(m_TreeView_KeyDown);
            m_TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);
        }

        void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_TreeView.SelectedNode != null)
            {
                TreeManipulator.Node node = m_TreeView.SelectedNode as TreeManipulator.Node;
                if (node != null)
                {
                    // Overwritten on every selection, so m_StartView always holds the text of the
                    // most recently selected node.
                    AppMain.m_AppPref.m_StartView = node.m_Def.m_Text;
                }
            }
        }

        void m_TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                if (m_TreeView.SelectedNode == null)
                {
                    return;
                }
                TreeManipulator.Node node = (TreeManipulator.Node)m_TreeView.SelectedNode;
                AppMain.m_HelpPref.ShowHelp(node.m_Def.m_Text);
            }
        }

        public override bool IsVisible(CommonControlDef userControlDef)
        {
            AppControlDef visDef = userControlDef as AppControlDef;
            if (visDef != null)
            {
                // Online tests the Online bit, OfflineTrace tests the Offline bit (0x2), and
                // OfflineConnected tests its own bit. For example, m_Mode = Database (7) is
                // visible in all three modes, while Login (8) is visible in none. Other modes, and
                // definitions that are not AppControlDef, give false.
                switch (WrapperMain.Mode)
                {
                    case DbMode.Online:
                        if ((visDef.m_Mode & AppMode.Online) != 0)
                        {
                            return true;
                        }
                        break;
                    case DbMode.OfflineTrace:
                        if ((visDef.m_Mode & AppMode.Offline) != 0)
                        {
                            return true;
                        }
                        break;
                    case DbMode.OfflineConnected:
                        if ((visDef.m_Mode & AppMode.OfflineConnected) != 0)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
    }
}
