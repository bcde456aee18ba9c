using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommonUtils;
using CommonUtils.WpfNavigator;
using ZenvoFenConsoleWpfAPI.Main.Settings;
using ZenvoFenConsoleWpfAPI.Roles;
using ZenvoFenUtils;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.Main
{
	/// <summary>
	/// Práce s databazí, nastavení a další funkce pro manažera.
	/// </summary>
	public static class ConsoleMain
	{
		/// <summary>
		/// User settings klienta rizeni konsole
		/// </summary>
		public static ConsoleMainPref m_UserPref;
		/// <summary>
		/// User settings pro danou roli prihlaseneho usera
		/// </summary>
		public static UserRolePref m_UserRolePref;
		public static Frame m_frame;
		public static Window m_ParentWindow;
		/// <summary>
		/// konfigurace login rolí
		/// </summary>
		public static string m_IniFileName = ConsoleConsts.UserPref;
		public static string m_ActLang = "";
		public static bool m_firstRun = false;
		/// <summary>
		/// Cesta k aktuálnímu souboru s user nastaveními.
		/// </summary>
		private static string m_ConsolePrefFileName = ConsoleConsts.UserPref;

		public static RolesSource m_RolesSource;

		/// <summary>
		/// Id aktivního sloveka
		/// </summary>
		internal static decimal m_LoginId = -1;
		/// <summary>
		/// Aktuálně přihlášený uživatel
		/// </summary>
		internal static string m_ActUser = "";
		/// <summary>
		/// Id aktuálně vybraného uživatele
		/// </summary>
		internal static decimal m_ActUserId = -1;
		/// <summary>
		/// Id aktuálně vybraného virtuálního vstupu
		/// </summary>
		internal static decimal m_ActVirtInputId = -1;
		/// <summary>
		/// Jméno aktuálně vybraného virtuálního vstupu
		/// </summary>
		internal static string m_ActVirtualInputName = "";
		/// <summary>
		/// Host, na kterem bezi server.
		/// </summary>
		internal static string m_ActServerHost = "127.0.0.1";
		/// <summary>
		/// Aktuální konzolový mód
		/// </summary>
		internal static ConsoleMode m_ActMode;
		/// <summary>
		/// Id aktuální session
		/// </summary>
		private static decimal m_ActSessionId = -1;
		internal static bool m_ActMicMuted = true;
		internal static bool m_ActIsPlaying;

		public static MicSource m_MicSource;
		public static Sessions.SessionsListSource m_SessionsListSource;
		public static Sessions.EffectListSource m_EffestListSource;
		private static object m_sync = new object();

		/// <summary>
		/// Událost vyvolaná po úspěšném logoutu.
		/// </summary>
		public static event WrapperVoidDel Logout;
		/// <summary>
		/// Událost vyvolaná poté, kdy se ukazatel ActUser změnil.
		/// </summary>
		public static event WrapperStringDel ActUserChanged;
		/// <summary>
		/// Událost vyvolaná při změně headeru - buď žlutý text s info, nebo zelené průhledné pozadí s czvýrazněním výberu usera, nebo zavírací tlačítko pro session.
		/// </summary>
		public static event ConsoleSetHeaderChangedDel m_ConsoleSetHeader;
		/// <summary>
		/// Událost vyvolaná po uzavření okna manažera.
		/// </summary>
		public static event WrapperVoidDel Closed;
		/// <summary>
		/// Deligát k metodě označující, že byl Sqldb objekt naplněn daty.
		/// </summary>
		public static WrapperBoolDel CacheDone;

		static ConsoleMain()
		{
			DbViewer = new DbWpfViewer();
			DebugOutput = new DebugOutput();
		}
		/// <summary>
		/// Obsahuje odkazy na data Db, je to třída starající se o udržování dat.
		/// </summary>
		public static DbWpfViewer DbViewer
		{ get; set; }
		/// <summary>
		/// Třída umožňující zobrazit SQL příkazy a informacemi o vzniklých Exception
		/// s výsledkem data načtených z DB (pokud jsou).
		/// </summary>
		public static DebugOutput DebugOutput
		{ get; set; }
		/// <summary>
		/// Parametry předáváné mezi pages pomocí frame navigace.
		/// </summary>
		public static object Parametr
		{ get; set; }

		/// <summary>
		/// Must be called before Init, Close or CloseAct; each of them dereferences m_Manipulator
		/// without a null check.
		/// </summary>
		public static void SetManipulator(ConsoleManipulator manipulator)
		{
			m_Manipulator = manipulator;
		}

		/// <summary>
		/// Provede inicializaci managera. Toto NUTNĚ musí být provedeno na začátku programu.
		/// </summary>
		/// <param name="storage">
		/// Úložiště s cestami aplikační a konfiguračních souborů.
		/// Dle 'storage' je lokalizována dynamická databáze.
		/// </param>
		/// <param name="parenWindow">
		/// parenWindow je rodičovské okno, ke kterému je pak okno managera svázáno.
		/// </param>
		/// <param name="defs">
		/// Definice pro navigátor. Popisuje zaregistrované taby v managery a jejich zobrazení.
		/// </param>
		public static void Init(AppStorage storage, Frame parentFrame, Window parenWindow, DbWpfViewDef[] defs)
		{
			// The navigator callbacks are set before its Init so they are in place from then on.
			m_Manipulator.m_Navigator.CreateViewInstance = CreateInstance;
			m_Manipulator.m_Navigator.HideView = HideView;
			m_Manipulator.m_Navigator.ShowView = ShowView;
			m_Manipulator.m_Navigator.Init(defs);

			// The config directory is created first so the preference file can be written there
			// later.
			if (!Directory.Exists(storage.GetConfigPath())) Directory.CreateDirectory(storage.GetConfigPath());

			// Until this runs the path is the bare ConsoleConsts.UserPref name. Init replaces it
			// with the full path in the config directory, so LoadSettings and SaveSettings must
			// come after Init.
			m_ConsolePrefFileName = storage.GetConfigFilePath(m_IniFileName); 

			RolesStorage.Init(storage);
			LoadSettings();

			m_frame = parentFrame;
			// Calling Init a second time would attach this handler again, and InitView would then
			// run twice per navigation.
			m_frame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(m_frame_Navigated);
			m_ParentWindow = parenWindow;
		}

		public static void LoadSettings()
		{
			Serializer.Deserialize(m_ConsolePrefFileName, out m_UserPref);
			// Checked after Deserialize: true when no preference file exists yet.
			m_firstRun = !File.Exists(m_ConsolePrefFileName);
		}

		public static void SaveSettings()
		{
			Serializer.Serialize<ConsoleMainPref>(m_ConsolePrefFileName, m_UserPref);
		}
		/// <summary>
		/// Provede uložení SQL databáze manageru, pokud není nic spuštěno.
		/// </summary>
		public static void SaveDb()
		{
			SaveDb(null);
		}

		/// <summary>
		/// Provede uložení SQL databáze manageru, pokud není nic spuštěno.
		/// </summary>
		/// <returns>Pokud není nic spuštěno a</returns>
		public static bool SaveDb(WrapperBoolDel saveDone)
		{
			return DbMain.CheckSaved(false, false, saveDone);
		}
		/// <summary>
		/// Signalizace, že proběhl logout.
		/// </summary>
		internal static void LogoutDone()
		{
			if (Logout != null)
				Logout();
		}
		/// <summary>
		/// Uzavření.
		/// </summary>
		public static void Close()
		{
			m_Manipulator.Close();
		}
		/// <summary>
		/// Signalizace, že proběhlo uzavření.
		/// </summary>
		internal static void CloseDone()
		{
			if (Closed != null)
				Closed();
		}

		/// <summary>
		/// Nastaví busy cursor na parent form.
		/// </summary>
		public static void SetBusyCursor()
		{
			if (m_ParentWindow != null) m_ParentWindow.Cursor = System.Windows.Input.Cursors.Wait;
		}
		/// <summary>
		/// Delegát pro aktualizaci labelu a barvy u username combo.
		/// </summary>
		public delegate void ConsoleSetHeaderChangedDel(ConsoleMode mode, string text, Brush brush);
		/// <summary>
		/// Volé, pokud je změněn header a je treba poradit změnu aktualizovat.
		/// </summary>
		internal static void OnConsoleModeSetHeaderChanged(string text, Brush brush)
		{
			if (m_ConsoleSetHeader != null)
				m_ConsoleSetHeader(m_ActMode, text, brush);
		}
		/// <summary>
		/// Zobrazení okna pro nastavení konfigurace local hw.
		/// </summary>
		/// <returns>Pokud byla provedena tato akce a uživatel stiskl button ok, vrací true.</returns>
		public static bool? ShowLocalHwSettings(Window owner)
		{
			LocalHwSettings form = new LocalHwSettings();
			form.Owner = owner;
			form.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			return form.ShowDialog();
		}
		/// <summary>
		/// Provede deaktivaci všech session na pozadí, je volána po startup konsole.
		/// </summary>
		public static void DeactivateSessions(WrapperVoidDel deactivateSessionsDoneDel)
		{
			// Only one pending callback is held. A second call before the first finishes replaces
			// it, so the first caller is never notified. The chain is: deactivate sessions, then
			// save the database, then call back.
			m_DeactivateSessionsDoneDel = deactivateSessionsDoneDel;
			SessionUtils.DeactivateSessions(DeactivateDone);
		}
		/// <summary>
		/// Je voláno po provedení deaktivace sessions.
		/// </summary>
		private static void DeactivateDone(DbXmlTask task)
		{
			SaveDb(SaveDbDone);
		}
		/// <summary>
		/// Je voláno po uložení DB.
		/// </summary>
		private static void SaveDbDone(bool saved)
		{
			// Called whether or not the save succeeded; the saved flag is ignored.
			if (m_DeactivateSessionsDoneDel != null)
				m_DeactivateSessionsDoneDel();
		}
		/// <summary>
		/// Aktuálně vybraný uživatel.
		/// </summary>
		internal static void SetActUser(string user, decimal userId)
		{
			m_ActUser = user;
			m_ActUserId = userId;
			OnActUserChanged();
		}
		/// <summary>
		/// Volá se, když bylo nastaveno ActUser a je nutno uvědomit o této skutečnosti.
		/// </summary>
		internal static void OnActUserChanged()
		{
			if (ActUserChanged != null)
				ActUserChanged(m_ActUser);
		}
		/// <summary>
		/// Vrací aktuálního uživatele.
		/// </summary>
		/// <returns>Vrací aktuálního uživatele.</returns>
		public static string GetActUser()
		{
			return m_ActUser;
		}
		/// <summary>
		/// Vrací název aktuálního virt.vstupu.
		/// </summary>
		public static string GetActVirtInput()
		{
			return m_ActVirtualInputName;
		}
		/// <summary>
		/// Aktuální session
		/// </summary>
		public static decimal ActualSessionId
		{
			get
			{
				decimal result;
				// Decimal reads and writes are not atomic, so the lock keeps another thread from
				// seeing a half-written session id.
				lock (m_sync) { result = m_ActSessionId; }
				return result;
			}
			set
			{
				lock (m_sync) { m_ActSessionId = value; }
			}
		}
		/// <summary>
		/// Close the active page
		/// </summary>
		public static void CloseAct()
		{
			m_Manipulator.CloseAct();
		}

		private static object CreateInstance(WpfViewDef viewDef)
		{
			if (viewDef is DbWpfViewDef)
			{
				DbWpfView view = DbWpfView.CreateView(viewDef.m_Type);
				return view;
			}
			// Non-database view definitions get no instance.
			return null;
		}

		private static WpfViewDef m_ActDef;
		private static void ShowView(WpfViewDef viewDef)
		{
			// Stored before navigating because m_frame_Navigated reads it to initialise the new
			// view.
			m_ActDef = viewDef;

			m_frame.Navigate(viewDef.m_Instance);
		}

		private static void m_frame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{
			if (m_ActDef != null && m_ActDef.m_Instance is DbWpfView)
				DbWpfView.InitView((DbWpfView)m_ActDef.m_Instance, ((DbWpfViewDef)m_ActDef).m_Parameter = Parametr);
		}

		public static void HideCurrentView()
		{
			if (m_ActDef != null)
				HideView(m_ActDef);
		}

		private static void HideView(WpfViewDef viewDef)
		{
			// Cleared first so a later Navigated event does not initialise a view that was hidden.
			m_ActDef = null;
			if (viewDef.m_Instance is DbWpfView)
				((DbWpfView)viewDef.m_Instance).ExitView();
		}

		/// <summary>
		/// Bool pro rozhodování o provedení restart - když user provede operaci, kdy by mohla nastat kolize mezi serverem a VIOSem.
		/// </summary>
		public static bool m_DownLoadTrace = false;
		/// <summary>
		/// the current and active ConsoleManipulater
		/// </summary>
		public static ConsoleManipulator m_Manipulator;
		private static WrapperVoidDel m_DeactivateSessionsDoneDel;
	}
}
