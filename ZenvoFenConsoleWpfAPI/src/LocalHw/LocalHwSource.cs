/*
 * Loads hardware sources and their volume-control rows from database views and splits the sources
 * into microphones (non-playback) and listening-in devices (playback). It publishes both lists,
 * the selected ids, their volumes and a session panel delay into one LocalHwSourceData object.
 * Init must run first: it registers the views and creates that object. DbDataChanged then rebuilds
 * everything on each data change. UserDataChanged writes edits back: selections go to user
 * preferences, volumes go to the matched control entity, and the panel delay goes to the session
 * row and is saved. m_controlsOfHardwareSources is the state the two methods share.
 */
using System;
using System.Data;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using NetSpeaker.DatabaseModel;
using NetSpeaker.DatabaseModel.Entities;
using NetSpeaker.DatabaseModel.Tables;
using Tables = NetSpeaker.DatabaseModel.Tables;
using ZenvoFenConsoleWpfAPI.Main;
using Wrapper;
using TracePrintGenerated;

namespace ZenvoFenConsoleWpfAPI.LocalHw
{
	/// <summary>
	/// Local hardware source data provider.
	/// </summary>
	public class LocalHwSource : DbWpfCommonSource
	{
		/// <summary>
		/// Object the UI binds to. It stays null until Init runs, and both change handlers
		/// dereference it.
		/// </summary>
		private LocalHwSourceData m_LocalHw;

		/// <summary>
		/// Maps each source to its single volume control and is rebuilt on every DbDataChanged. A
		/// source with no matching control has no entry.
		/// </summary>
		private Dictionary<ELLELIX_SEST_HW_SOURCES_Entity, ELLELIX_SEST_HW_SOURCES_CONTROL_Entity> m_controlsOfHardwareSources = new Dictionary<ELLELIX_SEST_HW_SOURCES_Entity, ELLELIX_SEST_HW_SOURCES_CONTROL_Entity>();

		/// <summary>
		/// Class constructor.
		/// </summary>
		public LocalHwSource(DbWpfView view)
			: base(view)
		{
		}

		/// <summary>
		/// Initialize providers.
		/// </summary>
		public void Init(int hwSources, int session, int hwControlsPar)
		{
			// Base initialisation runs before any view is added.
			Init();

			AddDataView(hwSources, "HW_SOURCES", true, new DbAssignColumn("pName", typeof(string)),
				new DbAssignColumn("Flags_PLAYBACK", typeof(bool)),
				new DbAssignColumn("Flags_RECORD", typeof(bool)));

			AddDataView(session, "SESSION", false, new DbAssignColumn("PanelDelay", typeof(decimal)));

			AddDataView(hwControlsPar, Tables.ELLELIX_SEST_HW_SOURCES_CONTROL.LocalTableName, true);

			// Created only after the views exist, so AddDataProperty can register it for
			// user-change callbacks.
			m_LocalHw = new LocalHwSourceData();
			AddDataProperty(m_LocalHw);
		}

		public override void DbDataChanged(SetDataEvent e)
		{
			var db = DatabaseManager.Instance;

			DataView hardwareSources = GetDataView("HW_SOURCES");
			var listHardwareSources = db.CreateEntities<ELLELIX_SEST_HW_SOURCES_Entity>(hardwareSources);
			// These queries are deferred and are re-evaluated each time they are enumerated below.
			var microphones = listHardwareSources.Where(source => !source.Playback);
			var listeningIn = listHardwareSources.Where(source => source.Playback);

			DataView controlsHardwareSources = GetDataView(Tables.ELLELIX_SEST_HW_SOURCES_CONTROL.LocalTableName);
			var listControlsHardwareSources = db.CreateEntities<ELLELIX_SEST_HW_SOURCES_CONTROL_Entity>(controlsHardwareSources);

			// Inner join with a filter: a microphone keeps only its capture control of
			// DEFAULT_VOLUME type, while listening-in sources keep only render ENDPOINT_VOLUME
			// controls.
			var controlsOfMicrophones = from source in microphones
										join control in listControlsHardwareSources on source.HwSourceId equals control.HwSourceId
										select new { source, control } into ci
										where ci.control.CdriType == CDRI_E_TYPE.MEDIA_AUDIO_CAPTURE && ci.control.Type == MEDIA_E_AUDIO_CONTROL_TYPE.DEFAULT_VOLUME
										select new { ci.source, ci.control };

			var controlsOfListeningIn = from source in listeningIn
										join control in listControlsHardwareSources on source.HwSourceId equals control.HwSourceId
										select new { source, control } into ci
										where ci.control.CdriType == CDRI_E_TYPE.MEDIA_AUDIO_RENDER && ci.control.Type == MEDIA_E_AUDIO_CONTROL_TYPE.ENDPOINT_VOLUME
										select new { ci.source, ci.control };

			// Cleared first so that sources removed from the database do not keep stale entries.
			m_controlsOfHardwareSources.Clear();

			// The indexer assignment means that if a source has two matching controls, the later
			// one overwrites the earlier one instead of throwing as Add would.
			controlsOfMicrophones.ToList().ForEach(microphone => m_controlsOfHardwareSources[microphone.source] = microphone.control);
			controlsOfListeningIn.ToList().ForEach(listeningIn => m_controlsOfHardwareSources[listeningIn.source] = listeningIn.control);

			var micRows = microphones.Select((source) => source.Row).ToArray();
			// The collection is matched on HwSourceId, with SetItem filling text and CreateSource
			// building new items.
			m_LocalHw.MicSources.Refill(micRows, Tables.ELLELIX_SEST_HW_SOURCES.HwSourceId.ColumnName,
				new DbWpfCollection.SetItemDel(SetItem), new DbWpfCollection.CreateItemDel(CreateSource));
			// The saved selection is restored after the refill, so that the id can match an item
			// already in the list.
			m_LocalHw.ActiveMic = ConsoleMain.m_UserPref.m_SelectedMicId;

			var listenInRows = listeningIn.Select((source) => source.Row).ToArray();
			m_LocalHw.ListeningInSources.Refill(listenInRows, Tables.ELLELIX_SEST_HW_SOURCES.HwSourceId.ColumnName,
				new DbWpfCollection.SetItemDel(SetItem), new DbWpfCollection.CreateItemDel(CreateSource));
			m_LocalHw.ActiveListeningIn = ConsoleMain.m_UserPref.m_SelectedListeningInId;

			RefillPanelDelay();

			//Устанавливаем громкость выбранных микрофона и наушников
			ELLELIX_SEST_HW_SOURCES_CONTROL_Entity controlMic = (from microphone in controlsOfMicrophones
															  select microphone.control).FirstOrDefault(control => control.HwSourceId == m_LocalHw.ActiveMic);
			// If the active device has no control, the previous volume is left unchanged.
			if (controlMic != null) m_LocalHw.ActiveMicVolume = controlMic.Value;
			ELLELIX_SEST_HW_SOURCES_CONTROL_Entity controlListeningIn = (from listening in controlsOfListeningIn
																	  select listening.control).FirstOrDefault(control => control.HwSourceId == m_LocalHw.ActiveListeningIn);
			if (controlListeningIn != null) m_LocalHw.ActiveListeningInVolume = controlListeningIn.Value;
		}

		protected override void UserDataChanged(object data, DependencyProperty property, object oldValue, object newValue)
		{
			if (property == LocalHwSourceData.ActiveMicProperty)
			{
				ConsoleMain.m_UserPref.m_SelectedMicId = m_LocalHw.ActiveMic;
			}

			if (property == LocalHwSourceData.ActiveListeningInProperty)
			{
				ConsoleMain.m_UserPref.m_SelectedListeningInId = m_LocalHw.ActiveListeningIn;
			}

			if (property == LocalHwSourceData.ActiveMicVolumeProperty)
			{
				// Searches every control in the map by the active microphone id and takes the
				// first match. It only changes the entity's Value and does not call a save here.
				ELLELIX_SEST_HW_SOURCES_CONTROL_Entity control = (from controlsOfMicrophone in m_controlsOfHardwareSources.Values
															   where controlsOfMicrophone.HwSourceId == m_LocalHw.ActiveMic
															   select controlsOfMicrophone).FirstOrDefault();
				if (control != null)
				{
					// The boxed value must be a decimal; any other type throws
					// InvalidCastException.
					control.Value = (decimal)newValue;
				}
			}

			if (property == LocalHwSourceData.ActiveListeningInVolumeProperty)
			{
				ELLELIX_SEST_HW_SOURCES_CONTROL_Entity control = (from controlsOfListeningIn in m_controlsOfHardwareSources.Values
															   where controlsOfListeningIn.HwSourceId == m_LocalHw.ActiveListeningIn
															   select controlsOfListeningIn).FirstOrDefault();

				if (control != null)
				{
					control.Value = (decimal)newValue;
				}
			}

			if (property == LocalHwSourceData.PanelDelayProperty)
			{
				// With no session row, the edit is dropped and nothing is saved.
				DataRow row = GetDataRow("SESSION");

				if (row != null)
				{
					row["PanelDelay"] = (decimal)newValue;
					// Every panel-delay edit is saved immediately.
					ConsoleMain.SaveDb();
				}
			}
		}

		//Возвращает панели значение задержки, взятое из базы
		private void RefillPanelDelay()
		{
			DataRow row = GetDataRow("SESSION");
			if (row != null)
			{
				// A DBNull value in the column would make this unboxing cast throw.
				m_LocalHw.PanelDelay = (decimal)row["PanelDelay"];
			}
		}

		//Заставляем провайдер вернуть пользователю его значение из базы
		public void CancelPanelDelay(decimal value)
		{
			// Writes the value to the row but does not call SaveDb.
			DataRow row = GetDataRow("SESSION");
			if (row != null)
			{
				row["PanelDelay"] = value;
			}
		}

		//Заполняем каллекцию микрофонов
		private void SetItem(DbWpfCollectionItem item, DataRow row)
		{
			// The display text comes from the pName column, for example a row named Mic 1 shows
			// "Mic 1".
			item.Text = row["pName"].ToString();
		}

		//Создаем элемент коллекции
		private DbWpfCollectionRowItem CreateSource(DataRow row)
		{
			var item = new DbWpfCollectionRowItem(this, "pName", "HwSourceId", false, row);
			return item;
		}

		/// <summary>
		/// Same as CreateSource, but keyed on the HwLineId column.
		/// </summary>
		private DbWpfCollectionRowItem CreateLine(DataRow row)
		{
			var item = new DbWpfCollectionRowItem(this, "pName", "HwLineId", false, row);
			return item;
		}
		/// <summary>
		/// Holds nothing to release on exit.
		/// </summary>
		protected override void Exit()
		{
		}

	}

}
