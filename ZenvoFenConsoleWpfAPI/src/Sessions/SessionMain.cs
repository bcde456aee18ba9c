/*
 * Builds a WPF panel for one user's audio session: it registers the data sets it needs, hands
 * their handles to shared source objects and binds its controls to them. The constructor stores
 * three of those sources in static fields on ConsoleMain, so other code reaches the ones made by
 * the latest view. Init reads the panel mode from m_Parameter; that mode decides the data filter,
 * which server data sets are registered and whether the sessions list or the destinations tree is
 * shown. Separately, the static PrepareSessionsDbData runs a chain: the database task result is
 * copied into user preferences, then two 100 ms timers fire one after another, and the last one
 * calls the caller's delegate.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommonUtils;
using ZenvoFenConsoleWpfAPI.Main;
using ZenvoFenUtils;
using ZenvoFenUtils.Destinations;
using Wrapper;
using Path = System.IO.Path;

#pragma warning disable 67

namespace ZenvoFenConsoleWpfAPI.Sessions
{
   public partial class SessionMain : DbWpfView
   {
   #region members

      /// <summary>
      /// Initialised and added as a source only in FREE_RIDE mode.
      /// </summary>
      private UsersInfoSource m_userInfoSource;
      //------------------------------------------
      static private DispatcherTimer m_SaveTimer;
      /// <summary>
      /// Both timers are one-shot delays: each tick handler stops its timer before acting.
      /// </summary>
      private static DispatcherTimer m_SetActTimer;
      public bool m_EffectPlaying;
      public bool m_MicMuted;

      /// <summary>
      /// Static, so a second PrepareSessionsDbData call before the chain ends replaces the
      /// delegate, and only the latest one is called.
      /// </summary>
      private static WrapperVoidDel m_PrepareDoneDel;
      /// <summary>
      /// Holds the integer handles returned by AddNeededPar and AddVolatilePar; a field whose data
      /// set is not registered in the current mode stays 0 and is still passed on.
      /// </summary>
      public struct ParamsDef
      {
         public int m_EffectPlaylist;
         public int m_AllPlaylistFiles;
         public int m_AllSessions;
         public int m_AllSessionsInfo;
         public int m_AllServerSessions;
         public int m_AllServerSessionsInfo;
         public int m_AllHwSources;
         public int m_AllSessionsPlaylistSources;
         public int m_AllSessionsPlaylistSourcesInfo;
         public int m_AllSessionsPlaylistSourcesVol;
         public int m_AllServerSessionsSources;
         public int m_Groups;
         public int m_Speakers;
         public int m_SpeakerRecs;
         public int m_SpeakerInfos;
         public int m_Dests;
         public int m_DestsInfo;
         public int m_ServerDests;
         public int m_ServerDestsInfo;
         public int m_AllCmds;
         public int m_AllServerVirtualInputs;
         public int m_AllServerVirtualInputsUsers;
      };
   #endregion

   #region construction

      /// <summary>
      /// Creating a second view replaces the sources stored on ConsoleMain by the first one.
      /// </summary>
      public SessionMain()
      {
         InitializeComponent();
         ConsoleMain.m_MicSource = new MicSource(this);
         ConsoleMain.m_SessionsListSource = new SessionsListSource(this);
         ConsoleMain.m_EffestListSource = new EffectListSource(this);
         m_userInfoSource = new UsersInfoSource(this);
      }

      /// <summary>
      /// A DispatcherTimer ticks on the dispatcher of the thread that created it, here the thread
      /// that first touches this class.
      /// </summary>
      static SessionMain()
      {
         m_SaveTimer = new DispatcherTimer();
         m_SaveTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
         m_SaveTimer.Tick += m_SaveTimerDelay_Tick;

         m_SetActTimer = new DispatcherTimer();
         m_SetActTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
         m_SetActTimer.Tick += m_SetActTimerDelay_Tick;
      }
      public override void Init()
      {
         string filter = "";
         string panelMode = null;

         ParamsDef parDef = new ParamsDef();

         // A null or non-string parameter returns at once, so nothing is registered, bound or
         // shown.
         if ((panelMode = m_Parameter as string) != null)
         {
            // For example, user 5 in mode USER gives "PanelUserId=5 AND PanelMode='USER'"; the
            // mode text is placed inside the quotes as it is.
            filter = string.Format("PanelUserId={0} AND PanelMode='{1}'", ConsoleMain.m_ActUserId, panelMode);

            if (panelMode == "VIRTUAL_INPUT")
            {
               filter += " AND PanelVirtualInputId=" + ConsoleMain.m_ActVirtInputId.ToString();
            }

            // The server session info is registered in every mode, but server sessions and their
            // sources only in USER and VIRTUAL_INPUT, and virtual inputs only in VIRTUAL_INPUT.
            parDef.m_AllServerSessionsInfo = AddNeededPar("ELLELIX_SEST_SESSIONS_INFO", "", "");

            if (panelMode == "USER" || panelMode == "VIRTUAL_INPUT")
            {
               parDef.m_AllServerSessions = AddNeededPar("ELLELIX_SEST_SESSIONS", "", "");
               parDef.m_AllServerSessionsSources = AddNeededPar("ELLELIX_SEST_SESSIONS_SOURCES", "", "");

               if (panelMode == "VIRTUAL_INPUT")
               {
                  parDef.m_AllServerVirtualInputs = AddNeededPar("ELLELIX_SRVT_VIRTUAL_INPUTS", "", "pName");
                  parDef.m_AllServerVirtualInputsUsers = AddNeededPar("ELLELIX_SRVT_VIRTUAL_INPUTS_USERS", "", "");
               }
            }
         }
         else return;

         // Only the local sessions set gets the panel filter; the other local sets are registered
         // unfiltered.
         parDef.m_AllSessions = AddNeededPar("loc_ELLELIX_SEST_SESSIONS", "", "", filter);

         parDef.m_AllSessionsInfo = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_INFO", "", "");

         parDef.m_AllHwSources = AddNeededPar("loc_ELLELIX_SEST_HW_SOURCES", "", "");

         // Limits the session sources to the HW and PLAY_LIST types.
         parDef.m_AllSessionsPlaylistSources = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_SOURCES", "", "", "Type='HW' OR Type='PLAY_LIST'");

         parDef.m_AllSessionsPlaylistSourcesInfo = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_SOURCES_INFO", "", "");

         // The only data set registered as volatile, with the ActFilePos and Level columns.
         parDef.m_AllSessionsPlaylistSourcesVol = AddVolatilePar("loc_ELLELIX_SEST_SESSIONS_SOURCES_VOL", "", "ActFilePos,Level", 100);

         parDef.m_Speakers = AddNeededPar("ELLELIX_SRVT_SPEAKERS", "", "pName");
         parDef.m_Groups = AddNeededPar("ELLELIX_SRVT_GROUPS", "", "");
         parDef.m_SpeakerRecs = AddNeededPar("ELLELIX_SRVT_GROUPS_RECS", "", "");
         parDef.m_SpeakerInfos = AddNeededPar("ELLELIX_SRVT_SPEAKERS_INFO", "", "");

         parDef.m_Dests = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_DESTS", "", "");
         parDef.m_DestsInfo = AddNeededPar("loc_ELLELIX_SEST_SESSIONS_DESTS_INFO", "", "");

         parDef.m_ServerDests = AddNeededPar("ELLELIX_SEST_SESSIONS_DESTS", "", "");
         parDef.m_ServerDestsInfo = AddNeededPar("ELLELIX_SEST_SESSIONS_DESTS_INFO", "", "");

         // Selects the playlist whose pName equals the current user id.
         parDef.m_EffectPlaylist
            = AddNeededPar("loc_ELLELIX_SEST_PLAY_LISTS", "", "",
                           "pName='" + ConsoleMain.m_ActUserId.ToString() + "'");

         parDef.m_AllPlaylistFiles = AddNeededPar("loc_ELLELIX_SEST_PLAY_LISTS_FILES", "", "");

         parDef.m_AllCmds = AddNeededPar("loc_ELLELIX_SEST_CMDS", "", "");

         // The mic source gets the sessions, hardware sources, source volume and destinations
         // handles, and each control below gets it as its data context.
         ConsoleMain.m_MicSource.Init(parDef.m_AllSessions, parDef.m_AllHwSources,
                                               parDef.m_AllSessionsPlaylistSourcesVol,
                                               parDef.m_Dests);
         ConsoleMain.m_MicSource.SetDataContext(pbVolume);
         ConsoleMain.m_MicSource.SetDataContext(slVolume);
         ConsoleMain.m_MicSource.SetDataContext(chTalk);
         ConsoleMain.m_MicSource.SetDataContext(chbListeningIn);
         ConsoleMain.m_MicSource.SetDataContext(chbAutoMute);
         ConsoleMain.m_MicSource.SetDataContext(tbErrorMessage);
         ConsoleMain.m_MicSource.SetDataContext(chbMp3);
         ConsoleMain.m_MicSource.SetDataContext(chbDest);
         ConsoleMain.m_MicSource.SetDataContext(tgbTalk);
         AddSource(ConsoleMain.m_MicSource);

         ConsoleMain.m_EffestListSource.Init(parDef.m_AllSessions,
            parDef.m_EffectPlaylist, parDef.m_AllPlaylistFiles,
            parDef.m_AllSessionsPlaylistSources,
            parDef.m_AllSessionsPlaylistSourcesInfo,
            parDef.m_AllCmds,
            parDef.m_AllHwSources);

         // The list shows the source's Data collection directly, so the list changes whenever the
         // source changes that collection.
         lvEffects.ItemsSource
            = (System.Collections.IEnumerable)ConsoleMain.m_EffestListSource.Data;
         AddSource(ConsoleMain.m_EffestListSource);
         // FREE_RIDE shows a destinations tree driven by the SessionId column of the local
         // sessions set; the user info source is used only here.
         if (panelMode != null && panelMode.ToString() == "FREE_RIDE")
         {
            m_userInfoSource.Init(parDef.m_AllSessions);
            AddSource(m_userInfoSource);

            AddChildView(destinationsTree1);
            // The child view must be added and given SessionId before it is exited and initialised
            // again, so it starts over with this view's data.
            AddProvidedParFromColumn("SessionId", parDef.m_AllSessions, "SessionId");
            destinationsTree1.ExitView();
            InitView(destinationsTree1, null);

            lvSessions.Visibility = Visibility.Hidden;
            tbSessions.Visibility = Visibility.Hidden;

            destinationsTree1.Visibility = Visibility.Visible;
            tbDests.Visibility = Visibility.Visible;
         }
         else
         {
            // In modes other than USER and VIRTUAL_INPUT, for example a mode "X", the server
            // session and virtual input handles passed here are 0; the ids are cast from decimal
            // to int.
            ConsoleMain.m_SessionsListSource.Init(parDef.m_AllServerSessions,
               parDef.m_AllServerSessionsInfo, parDef.m_AllServerSessionsSources,
               parDef.m_AllServerVirtualInputs, parDef.m_AllServerVirtualInputsUsers, panelMode,
               (int)ConsoleMain.m_ActUserId, (int)ConsoleMain.m_ActVirtInputId);
            lvSessions.ItemsSource
               = (System.Collections.IEnumerable)ConsoleMain.m_SessionsListSource.Data;

            AddSource(ConsoleMain.m_SessionsListSource);

            destinationsTree1.Visibility = Visibility.Hidden;
            tbDests.Visibility = Visibility.Hidden;

            lvSessions.Visibility = Visibility.Visible;
            tbSessions.Visibility = Visibility.Visible;
         }

         // The event is static, so it keeps a reference to this view, and each Init call adds one
         // more handler.
         DestinationsSource.AssignDoneDb += new DestinationsSource.AssignDoneDBDel(DestinationsSource_AssignDoneDb);
      }

      /// <summary>
      /// Passes the completion delegate on to ConsoleMain.SaveDb.
      /// </summary>
      void DestinationsSource_AssignDoneDb(WrapperBoolDel done)
      {
         ConsoleMain.SaveDb(done);
      }
      /// <summary>
      /// Keeps the caller's delegate in a static field before starting the task, because the
      /// completion path is static and reaches it only through that field.
      /// </summary>
      public static void PrepareSessionsDbData(WrapperVoidDel prepareDone, string mode, decimal userId, decimal virtualInputId,
                                        string selectedMicName, decimal selectedMicId,
                                        string selectedListeningName, decimal selectedListeningId, decimal selectedListeningVolume, decimal panelDelay)
      {
         m_PrepareDoneDel = prepareDone;
         SessionUtils.PrepareSessionsDbData(new DbXmlTaskDone(PrepareSessionsDataDone), mode, userId,
                                            virtualInputId, selectedMicName, selectedMicId,
                                            selectedListeningName, selectedListeningId, selectedListeningVolume, panelDelay, true);
      }

      /// <summary>
      /// When the task is null, the preferences are left as they are, but the timer still starts,
      /// so the caller's delegate is called in both cases.
      /// </summary>
      private static void PrepareSessionsDataDone(DbXmlTask task)
      {
         if (task != null)
         {
            object selectedInputMicId = task.GetVar("selectedInputMicId", true),
                   selectedListeningInId = task.GetVar("selectedListeningInId", true),
                   selectedInputMicName = task.GetVar("selectedInputMicName", true),
                   selectedListeningInName = task.GetVar("selectedListeningInName", true),
                   selectedListeningInVolume = task.GetVar("selectedListeningInVolume", true),
                   selectedSessionId = task.GetVar("selectedSessionId", true),
                   selectedPanelDelay = task.GetVar("selectedPanelDelay", true);
            // Convert.ToDecimal turns a null value into 0 and also accepts other numeric types or
            // numeric strings.
            ConsoleMain.m_UserPref.m_SelectedMicId = Convert.ToDecimal(selectedInputMicId);
            ConsoleMain.m_UserPref.m_SelectedListeningInId = Convert.ToDecimal(selectedListeningInId);

            // These two values must not be null, since ToString is called on them directly.
            ConsoleMain.m_UserPref.m_SelectedMicName = selectedInputMicName.ToString();
            ConsoleMain.m_UserPref.m_SelectedListeningInName = selectedListeningInName.ToString();
            ConsoleMain.m_UserPref.m_SessionId = Convert.ToDecimal(selectedSessionId);
            ConsoleMain.m_UserPref.m_PanelDelay = Convert.ToDecimal(selectedPanelDelay);
            // This is a direct unbox, so the value must be boxed as a decimal; a boxed int or
            // double throws InvalidCastException.
            ConsoleMain.m_UserPref.m_SelectedListeningInVolume = (decimal)selectedListeningInVolume;
         }
         // Starts the first 100 ms delay; its tick calls DbSaved, which starts the second one.
         m_SaveTimer.Start();
      }
      /// <summary>
      /// The flag is ignored; the second delay starts either way.
      /// </summary>
      private static void DbSaved(bool saved)
      {
         m_SetActTimer.Start();
      }
      private static void m_SaveTimerDelay_Tick(object sender, EventArgs e)
      {
         m_SaveTimer.Stop();
         DbSaved(true);
      }
      /// <summary>
      /// Stops first, so the delegate runs once for each start of the chain.
      /// </summary>
      private static void m_SetActTimerDelay_Tick(object sender, EventArgs e)
      {
         m_SetActTimer.Stop();

         if (m_PrepareDoneDel != null)
         {
            m_PrepareDoneDel();
         }
      }

   #endregion

   #region source callbacks
      /// <summary>
      /// Adds the raw wheel delta, which is usually 120 per notch; the slider keeps the value
      /// within its own minimum and maximum.
      /// </summary>
      private void slVolume_MouseWheel(object sender, MouseWheelEventArgs e)
      {
         slVolume.Value += e.Delta;
      }

      /// <summary>
      /// The FileOk handler can reject a file before the dialog closes, so AddFile is only reached
      /// with a file that has passed that check.
      /// </summary>
      private void button1_Click(object sender, RoutedEventArgs e)
      {
         Microsoft.Win32.OpenFileDialog openfiledialog = new Microsoft.Win32.OpenFileDialog();
         openfiledialog.FileOk += new System.ComponentModel.CancelEventHandler(m_FileDialog_FileOk);
         openfiledialog.FileName = "";
         openfiledialog.Filter = "mp3 file|*.mp3";
         openfiledialog.Multiselect = false;
         bool retVal = (bool)openfiledialog.ShowDialog();
         if (retVal)
            ConsoleMain.m_EffestListSource.AddFile(openfiledialog.FileName);
      }

      /// <summary>
      /// The extension is compared without regard to case, so ".MP3" is accepted; setting Cancel
      /// keeps the dialog open after the message.
      /// </summary>
      void m_FileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
      {
         string ext = System.IO.Path.GetExtension((sender as Microsoft.Win32.OpenFileDialog).FileName);
         if (string.Compare(ext, ".mp3", true) != 0)
         {
            string message = string.Format(National.GetText("WRONG_FILE_EXTENSION"), ext);
            MessageBox.Show(message);
            e.Cancel = true;
         }
      }

   #endregion
   #region events

      /// <summary>
      /// Passes the checked states of the mp3 and destination check boxes.
      /// </summary>
      public delegate void SizeChangedDel(bool mp3, bool dest);
      public static event SizeChangedDel SizeChanged;

      /// <summary>
      /// Reading IsChecked.Value requires both check boxes to hold true or false, never null.
      /// </summary>
      private void DbWpfView_Loaded(object sender, RoutedEventArgs e)
      {
         if (SizeChanged != null)
         {
            SizeChanged(chbMp3.IsChecked.Value, chbDest.IsChecked.Value);
         }
      }

      private void CheckBoxStateChanged(object sender, RoutedEventArgs e)
      {
         if (SizeChanged != null)
         {
            SizeChanged(chbMp3.IsChecked.Value, chbDest.IsChecked.Value);
         }
      }

      /// <summary>
      /// Sliding is true from the start to the end of a drag on the slider.
      /// </summary>
      private void Slider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
      {
         ConsoleMain.m_EffestListSource.Sliding = true;
      }

      private void Slider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
      {
         ConsoleMain.m_EffestListSource.Sliding = false;
      }

   #endregion
   }
}
