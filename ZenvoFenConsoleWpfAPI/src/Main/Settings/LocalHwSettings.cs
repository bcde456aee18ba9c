/*
 * Builds a modal settings window for the local hardware in code: two source choosers, each with a
 * volume slider, a panel delay box, and OK and Cancel buttons. The view's controls bind to paths
 * under Data, which come from the LocalHwSource made the panel's data context in Init. The view is
 * set up when the window loads and exited when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CommonUtils;
using Wrapper;
using ZenvoFenConsoleWpfAPI.LocalHw;

namespace ZenvoFenConsoleWpfAPI.Main.Settings
{
	/// <summary>
	/// Settings window of the local hardware: microphone, listening-in device, their volumes and the panel delay.
	/// </summary>
	public class LocalHwSettings : Window
	{
		private LocalHwSettingsView m_View;

		public LocalHwSettings()
		{
			Title = National.GetText("LOCAL_HW_SETTINGS");
			SizeToContent = SizeToContent.WidthAndHeight;
			m_View = new LocalHwSettingsView(this);
			Content = m_View;
			// Init runs only after the window has loaded, so m_Source is null before then; the
			// Cancel handler relies on it being set.
			Loaded += (s, e) => DbWpfView.InitView(m_View, null);
			Closed += (s, e) => m_View.ExitView();
		}
	}

	internal class LocalHwSettingsView : DbWpfView
	{
		private LocalHwSource m_Source;
		private StackPanel m_Panel;

		public LocalHwSettingsView(Window window)
		{
			m_Panel = new StackPanel();
			AddChoice("LOCAL_HW_MIC", "Data.MicSources", "Data.ActiveMic", "Data.ActiveMicVolume");
			AddChoice("LOCAL_HW_LISTENING_IN", "Data.ListeningInSources", "Data.ActiveListeningIn", "Data.ActiveListeningInVolume");
			m_Panel.Children.Add(new Label() { Content = National.GetText("LOCAL_HW_PANEL_DELAY") });
			TextBox delay = new TextBox();
			delay.SetBinding(TextBox.TextProperty, new Binding("Data.PanelDelay") { Mode = BindingMode.TwoWay });
			m_Panel.Children.Add(delay);
			Button ok = new Button() { Content = National.GetText("COMMON_OK"), IsDefault = true };
			// OK saves the settings. Setting DialogResult closes the window, which works only when
			// the window was shown with ShowDialog.
			ok.Click += (s, e) => { ConsoleMain.SaveSettings(); window.DialogResult = true; };
			Button cancel = new Button() { Content = National.GetText("COMMON_CANCEL"), IsCancel = true };
			// Cancel restores the panel delay from the saved user preference through the source,
			// then saves the database, so a delay typed in the window is not kept.
			cancel.Click += (s, e) => { m_Source.CancelPanelDelay(ConsoleMain.m_UserPref.m_PanelDelay); ConsoleMain.SaveDb(); window.DialogResult = false; };
			m_Panel.Children.Add(ok);
			m_Panel.Children.Add(cancel);
			Content = m_Panel;
		}

		private void AddChoice(string label, string items, string selected, string volume)
		{
			m_Panel.Children.Add(new Label() { Content = National.GetText(label) });
			// Items show their Text, and the selection binds by their Value, so the selected
			// property receives the item's id rather than the item itself.
			ComboBox combo = new ComboBox() { DisplayMemberPath = "Text", SelectedValuePath = "Value" };
			combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(items));
			combo.SetBinding(Selector.SelectedValueProperty, new Binding(selected) { Mode = BindingMode.TwoWay });
			m_Panel.Children.Add(combo);
			// The sliders span 0 to 4096; a slider set half-way writes 2048 to the bound volume
			// property.
			Slider slider = new Slider() { Minimum = 0, Maximum = 4096 };
			slider.SetBinding(RangeBase.ValueProperty, new Binding(volume) { Mode = BindingMode.TwoWay });
			m_Panel.Children.Add(slider);
		}

		public override void Init()
		{
			int hwSources = AddNeededPar("loc_ELLELIX_SEST_HW_SOURCES", "", "");
			// The stored session id is passed as the parameter for the sessions table.
			int session = AddNeededPar("loc_ELLELIX_SEST_SESSIONS", ConsoleMain.m_UserPref.m_SessionId.ToString(), "");
			int controls = AddNeededPar("loc_ELLELIX_SEST_HW_SOURCES_CONTROL", "", "");
			m_Source = new LocalHwSource(this);
			m_Source.Init(hwSources, session, controls);
			// Making the source the panel's data context resolves every "Data." binding path built
			// in the constructor.
			m_Source.SetDataContext(m_Panel);
			AddSource(m_Source);
		}
	}
}
