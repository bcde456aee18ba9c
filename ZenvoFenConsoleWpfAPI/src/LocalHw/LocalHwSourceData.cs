/*
 * Holds the values that the local hardware settings window binds to: the selected microphone and
 * listening-in source ids, their volumes and the panel delay. They are WPF dependency properties,
 * so two-way bindings see each change. The two collections supply the combo boxes' choices, and a
 * combo box's selected value is written into the matching id property.
 */
using System;
using System.Windows;
using Wrapper;

namespace ZenvoFenConsoleWpfAPI.LocalHw
{
	/// <summary>
	/// Local hardware settings shown by the settings window: chosen microphone and listening-in device, their volumes, panel delay.
	/// </summary>
	public class LocalHwSourceData : DbWpfCommonDataObject
	{
		/// <summary>
		/// The ids default to -1, while the volumes and the delay default to 0.
		/// </summary>
		public static readonly DependencyProperty ActiveMicProperty =
			DependencyProperty.Register("ActiveMic", typeof(decimal), typeof(LocalHwSourceData), new UIPropertyMetadata(-1m));
		public static readonly DependencyProperty ActiveListeningInProperty =
			DependencyProperty.Register("ActiveListeningIn", typeof(decimal), typeof(LocalHwSourceData), new UIPropertyMetadata(-1m));
		public static readonly DependencyProperty ActiveMicVolumeProperty =
			DependencyProperty.Register("ActiveMicVolume", typeof(decimal), typeof(LocalHwSourceData), new UIPropertyMetadata(0m));
		public static readonly DependencyProperty ActiveListeningInVolumeProperty =
			DependencyProperty.Register("ActiveListeningInVolume", typeof(decimal), typeof(LocalHwSourceData), new UIPropertyMetadata(0m));
		public static readonly DependencyProperty PanelDelayProperty =
			DependencyProperty.Register("PanelDelay", typeof(decimal), typeof(LocalHwSourceData), new UIPropertyMetadata(0m));

		public decimal ActiveMic
		{
			get { return (decimal)GetValue(ActiveMicProperty); }
			set { SetValue(ActiveMicProperty, value); }
		}
		public decimal ActiveListeningIn
		{
			get { return (decimal)GetValue(ActiveListeningInProperty); }
			set { SetValue(ActiveListeningInProperty, value); }
		}
		public decimal ActiveMicVolume
		{
			get { return (decimal)GetValue(ActiveMicVolumeProperty); }
			set { SetValue(ActiveMicVolumeProperty, value); }
		}
		public decimal ActiveListeningInVolume
		{
			get { return (decimal)GetValue(ActiveListeningInVolumeProperty); }
			set { SetValue(ActiveListeningInVolumeProperty, value); }
		}
		/// <summary>
		/// PanelDelay is bound to a text box. Text that WPF can't convert to decimal gives a
		/// binding validation error and leaves the property unchanged.
		/// </summary>
		public decimal PanelDelay
		{
			get { return (decimal)GetValue(PanelDelayProperty); }
			set { SetValue(PanelDelayProperty, value); }
		}

		/// <summary>
		/// The collections are created once in the constructor and the setters are private.
		/// Bindings to them therefore keep pointing at the same instances, which are filled and
		/// cleared in place rather than replaced.
		/// </summary>
		public DbWpfCollection MicSources { get; private set; }
		public DbWpfCollection ListeningInSources { get; private set; }

		public LocalHwSourceData()
		{
			MicSources = new DbWpfCollection();
			ListeningInSources = new DbWpfCollection();
		}
	}
}
