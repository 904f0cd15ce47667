/*
 * Simulates a projector with no live connection by filling the state fields inherited from
 * CProjectorData with fixed per-model defaults, then letting callers change them through Command
 * methods that only write cached values. CreateOfflineProjector is the entry point: it stores the
 * model bytes and fixed MAC address arrays, then picks the X Series defaults when the model ID is
 * 0 and the P Series defaults for any other ID. The NP builders fill the same fields with their
 * own gain ranges, and the LT, VT and WT builders leave state untouched. Gain changes are
 * range-checked against the limits the chosen builder set, so a builder must run before
 * CommandSetGain has any ranges to check against.
 */
using System;
using System.Collections;

namespace PJData
{
	/// -----------------------------------------------------------------------------------
	/// <summary>
	///    プロジェクタのパラメータを定義
	/// </summary>
	/// -----------------------------------------------------------------------------------
	public class COfflineProjector : PJData.CProjectorData, System.IDisposable
	{
		// パブリック コンストラクタ
		public COfflineProjector()
		{
		}

		/// <summary>
		/// Resets the cached status to a running, unmuted, disconnected projector with no input
		/// signal, then sets picture gains to 0..63 starting at 32 and volume to 0..31 starting at
		/// 0. Black level and colour temperature entries, and any gain ID not named in the switch,
		/// keep whatever values they already had.
		/// </summary>
		protected void CreateNP2000()
		{
			// With no input signal, frequency and sync polarity are kept as dash text here,
			// whereas the X and P builders use numeric frequency and sync fields instead.
			m_LastProjectorName = "NP2000 Series";
			m_LastSignalName = "No Signal";
			m_LastFreqH = "---";
			m_LastFreqV = "---";
			m_LastSyncPol = "---";
			m_LastInputSignal = (int)INPUT_SIGNAL_COM.INPUT_SIGNAL_NONE;
			m_LastInputTerminal = (int)TERMINAL_COMINPUT.INPUT_COM1;
			m_LastPictureMuteState = (int)OFF_ON.OFF;
			m_LastSoundMuteState = (int)OFF_ON.OFF;
			m_LastOSDMuteState = (int)OFF_ON.OFF;
			m_LastRunningState = (int)RUNNING.RUNNING;
			m_LastConnectState = (int)OFF_ON.OFF;
			m_LastExMode = (int)OFF_ON.OFF;
			// Assigning fields through a foreach variable is only allowed when GAIN_INFO is a
			// reference type, so each change lands on the object held in m_GainCollection and
			// later lookups such as CommandSetGain see it.
			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				switch (Gain.ID)
				{
					case GAIN_ID.GID_BRIGHTNESS:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 32;
						// For the picture gains intCenterAct is 1 and intCenterVal equals the
						// start value 32; volume below gets 0 for both.
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 32;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_CONTRAST:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 32;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 32;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_SHARPNESS:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 32;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 32;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					// Black level is listed but left as is, so it keeps its previous range and
					// current value; colour temperature below is treated the same way.
					case GAIN_ID.GID_BLACKLEVEL:
						break;
					case GAIN_ID.GID_HUE:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 32;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 32;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLOR:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 32;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 32;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLORTEMP:
						break;
					case GAIN_ID.GID_VOLUME:
						Gain.intMin = 0;
						// Volume gets half the picture range, 0..31, and starts at the bottom.
						Gain.intMax = 31;
						Gain.intCurrent = 0;
						Gain.intCenterAct = 0;
						Gain.intCenterVal = 0;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
				}
			}
			// Lamp, filter and error counters all reset to zero; the second lamp type is set to
			// LAMP2_NODEFINE and the filter type to FILTER_NOUSE.
			m_lngLampHourMeter = 0;
			m_lngLampWarnTime = 0;
			m_lngLampProtectTime = 0;
			m_lngFilterUsage = 0;
			m_lngFilterWarnTime = 0;
			m_lngLampRemainTime = 0;
			m_lngLampRemainPercent = 0;
			m_bytDspLamp2Type = (byte)LAMP2_TYPE.LAMP2_NODEFINE;
			m_lngLamp2HourMeter = 0;
			m_lngLamp2WarnTime = 0;
			m_lngLamp2ProtectTime = 0;
			m_lngLamp2RemainTime = 0;
			m_lngLamp2RemainPercent = 0;
			m_bytDspLampType = 0;
			m_bytDspFilterType = (byte)FILTER_TYPE.FILTER_NOUSE;
			m_LastModelName = "NP2000";
			m_lngErrorSts = 0;
			m_srtDmdErrorSts = 0;
			m_bytSwErrorSts = 0;
			m_bytPcErrorSts = 0;
			m_lngOtherErrorSts = 0;
			// 0x2 is the same running sense byte CommandSetPower writes for power on, keeping it
			// in step with m_LastRunningState set to RUNNING above.
			m_bytRunningSense = (byte)0x2;
			m_bytScnNo = 1;
			m_blnFreezed = false;
		}

		/// <summary>
		/// The LT, VT and WT builders have empty bodies, so calling one changes nothing and leaves
		/// whatever values an earlier builder set.
		/// </summary>
		protected void CreateLT265()
		{}

		protected void CreateLT30()
		{}

		protected void CreateLT380()
		{}

		protected void CreateNP60()
		{}

		protected void CreateVT80()
		{}

		protected void CreateVT90()
		{}

		protected void CreateWT610()
		{}

		/// <summary>
		/// Same shape as CreateNP2000 but on a 0..100 scale: brightness, contrast and colour start
		/// at 50, sharpness at 0, hue runs -50..50 starting at 0, and volume runs 0..63 starting at
		/// 10.
		/// </summary>
		protected void CreateNP3150()
		{
			m_LastProjectorName = "NP3150 Series";
			m_LastSignalName = "No Signal";
			m_LastFreqH = "---";
			m_LastFreqV = "---";
			m_LastSyncPol = "---";
			m_LastInputSignal = (int)INPUT_SIGNAL_COM.INPUT_SIGNAL_NONE;
			m_LastInputTerminal = (int)TERMINAL_COMINPUT.INPUT_COM1;
			m_LastPictureMuteState = (int)OFF_ON.OFF;
			m_LastSoundMuteState = (int)OFF_ON.OFF;
			m_LastOSDMuteState = (int)OFF_ON.OFF;
			m_LastRunningState = (int)RUNNING.RUNNING;
			m_LastConnectState = (int)OFF_ON.OFF;
			m_LastExMode = (int)OFF_ON.OFF;
			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				switch (Gain.ID)
				{
					case GAIN_ID.GID_BRIGHTNESS:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_CONTRAST:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_SHARPNESS:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 0;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 0;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_BLACKLEVEL:
						break;
					case GAIN_ID.GID_HUE:
						// Hue is the only signed range; after this builder, CommandSetGain with 60
						// lies outside -50..50 and is ignored, while -20 is stored.
						Gain.intMin = -50;
						Gain.intMax = 50;
						Gain.intCurrent = 0;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 0;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLOR:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLORTEMP:
						break;
					case GAIN_ID.GID_VOLUME:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 10;
						Gain.intCenterAct = 0;
						Gain.intCenterVal = 10;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
				}
			}
			m_lngLampHourMeter = 0;
			m_lngLampWarnTime = 0;
			m_lngLampProtectTime = 0;
			m_lngFilterUsage = 0;
			m_lngFilterWarnTime = 0;
			m_lngLampRemainTime = 0;
			m_lngLampRemainPercent = 0;
			m_bytDspLamp2Type = (byte)LAMP2_TYPE.LAMP2_NODEFINE;
			m_lngLamp2HourMeter = 0;
			m_lngLamp2WarnTime = 0;
			m_lngLamp2ProtectTime = 0;
			m_lngLamp2RemainTime = 0;
			m_lngLamp2RemainPercent = 0;
			m_bytDspLampType = 0;
			m_bytDspFilterType = (byte)FILTER_TYPE.FILTER_NOUSE;
			m_LastModelName = "NP3150";
			m_lngErrorSts = 0;
			m_srtDmdErrorSts = 0;
			m_bytSwErrorSts = 0;
			m_bytPcErrorSts = 0;
			m_lngOtherErrorSts = 0;
			m_bytRunningSense = (byte)0x2;
			m_bytScnNo = 1;
			m_blnFreezed = false;
		}

		/// <summary>
		/// Gain ranges and start values match CreateNP3150 exactly; only the projector and model
		/// name strings differ.
		/// </summary>
		protected void CreateNP905()
		{
			m_LastProjectorName = "NP905 Series";
			m_LastSignalName = "No Signal";
			m_LastFreqH = "---";
			m_LastFreqV = "---";
			m_LastSyncPol = "---";
			m_LastInputSignal = (int)INPUT_SIGNAL_COM.INPUT_SIGNAL_NONE;
			m_LastInputTerminal = (int)TERMINAL_COMINPUT.INPUT_COM1;
			m_LastPictureMuteState = (int)OFF_ON.OFF;
			m_LastSoundMuteState = (int)OFF_ON.OFF;
			m_LastOSDMuteState = (int)OFF_ON.OFF;
			m_LastRunningState = (int)RUNNING.RUNNING;
			m_LastConnectState = (int)OFF_ON.OFF;
			m_LastExMode = (int)OFF_ON.OFF;
			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				switch (Gain.ID)
				{
					case GAIN_ID.GID_BRIGHTNESS:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_CONTRAST:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_SHARPNESS:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 0;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 0;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_BLACKLEVEL:
						break;
					case GAIN_ID.GID_HUE:
						Gain.intMin = -50;
						Gain.intMax = 50;
						Gain.intCurrent = 0;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 0;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLOR:
						Gain.intMin = 0;
						Gain.intMax = 100;
						Gain.intCurrent = 50;
						Gain.intCenterAct = 1;
						Gain.intCenterVal = 50;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
					case GAIN_ID.GID_COLORTEMP:
						break;
					case GAIN_ID.GID_VOLUME:
						Gain.intMin = 0;
						Gain.intMax = 63;
						Gain.intCurrent = 10;
						Gain.intCenterAct = 0;
						Gain.intCenterVal = 10;
						Gain.intStatus = (int)GAIN_SENDSTS.GET_GAIN;
						break;
				}
			}
			m_lngLampHourMeter = 0;
			m_lngLampWarnTime = 0;
			m_lngLampProtectTime = 0;
			m_lngFilterUsage = 0;
			m_lngFilterWarnTime = 0;
			m_lngLampRemainTime = 0;
			m_lngLampRemainPercent = 0;
			m_bytDspLamp2Type = (byte)LAMP2_TYPE.LAMP2_NODEFINE;
			m_lngLamp2HourMeter = 0;
			m_lngLamp2WarnTime = 0;
			m_lngLamp2ProtectTime = 0;
			m_lngLamp2RemainTime = 0;
			m_lngLamp2RemainPercent = 0;
			m_bytDspLampType = 0;
			m_bytDspFilterType = (byte)FILTER_TYPE.FILTER_NOUSE;
			m_LastModelName = "NP905";
			m_lngErrorSts = 0;
			m_srtDmdErrorSts = 0;
			m_bytSwErrorSts = 0;
			m_bytPcErrorSts = 0;
			m_lngOtherErrorSts = 0;
			m_bytRunningSense = (byte)0x2;
			m_bytScnNo = 1;
			m_blnFreezed = false;
		}

		/// <summary>
		/// Fills the fields used by the X Series layout: numeric frequency and sync values, running
		/// hours, serial number text and three temperature slots. Its gains take limits from enum
		/// constants and set only min, max and current, leaving centre and status fields as they
		/// were.
		/// </summary>
		protected void CreateXSeries()
		{
			m_LastProjectorName = "X Series";
			m_LastFrequencyH = 0;
			m_LastFrequencyV = 0;
			m_LastSyncPolarity = 0;
			m_lngHoursRunningTotal = 0;
			m_lngHoursRunningOnTime = 0;
			m_strSerialNumber = "---";
			m_Temperature1.blnGetVal = false;
			m_Temperature1.srtVal = 0;
			m_Temperature2.blnGetVal = false;
			m_Temperature2.srtVal = 0;
			m_Temperature3.blnGetVal = false;
			m_Temperature3.srtVal = 0;
			// These state values come from different enums (INPUT_SIGNAL, RUNNING_STS,
			// OFF_ON_GROUP) than the NP builders use, so the same int fields hold values from a
			// different enum depending on which builder ran last.
			m_LastInputSignal = (int)INPUT_SIGNAL.NO_SIGNAL;
			m_LastSoundSignal = (int)INPUT_SIGNAL.NO_SIGNAL;
			m_LastFanControl = (int)FAN_CTRL.NORMAL_FAN;
			m_LastPictureMode = (int)PICTURE_MODE.PICTURE_DYNAMIC;
			m_LastSize = (int)SIZE.NORMAL;
			m_LastSoundMuteState = (int)OFF_ON.OFF;
			m_LastOSDMuteState = (int)OFF_ON_GROUP.OFF_GROUP;
			m_LastRunningState = (int)RUNNING_STS.RUNNING;
			m_LastConnectState = (int)OFF_ON.OFF;
			m_LastExMode = (int)OFF_ON.OFF;

			// Besides the picture and volume gains, this switch also covers HPARTNUM, VPARTNUM,
			// POSITION, TILECOMP, ENABLE, POWERLAMP and GROUPID; any gain ID outside the switch is
			// left untouched.
			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				switch (Gain.ID)
				{
					case GAIN_ID.GID_BRIGHTNESS:
						Gain.intMin = (int)BRIGHTNESS_VALUE.BRIGHTNESS_MIN;
						Gain.intMax = (int)BRIGHTNESS_VALUE.BRIGHTNESS_MAX;
						// The start value 32 is fixed and not checked against the enum limits;
						// CommandSetGain checks only a new value against min and max, never the
						// current one.
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_CONTRAST:
						Gain.intMin = (int)CONTRAST_VALUE.CONTRAST_MIN;
						Gain.intMax = (int)CONTRAST_VALUE.CONTRAST_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_SHARPNESS:
						Gain.intMin = (int)SHARPNESS_VALUE.SHARPNESS_MIN;
						Gain.intMax = (int)SHARPNESS_VALUE.SHARPNESS_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_BLACKLEVEL:
						Gain.intMin = (int)BLACKLEVEL_VALUE.BLACKLEVEL_MIN;
						Gain.intMax = (int)BLACKLEVEL_VALUE.BLACKLEVEL_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_HUE:
						Gain.intMin = (int)HUE_VALUE.HUE_MIN;
						Gain.intMax = (int)HUE_VALUE.HUE_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_COLOR:
						Gain.intMin = (int)COLOUR_VALUE.COLOUR_MIN;
						Gain.intMax = (int)COLOUR_VALUE.COLOUR_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_COLORTEMP:
						Gain.intMin = (int)COLORTEMP_VALUE.COLORTEMP_MIN;
						Gain.intMax = (int)COLORTEMP_VALUE.COLORTEMP_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_VOLUME:
						Gain.intMin = 0;
						Gain.intMax = 31;
						Gain.intCurrent = 0;
						break;
					case GAIN_ID.GID_HPARTNUM:
						Gain.intMin = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MIN;
						Gain.intMax = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_VPARTNUM:
						Gain.intMin = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MIN;
						Gain.intMax = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_POSITION:
						Gain.intMin = (int)POSITION_VALUE.POSITION_MIN;
						Gain.intMax = (int)POSITION_VALUE.POSITION_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_TILECOMP:
						Gain.intMin = (int)TILECOMPARE_VALUE.TILECOMPARE_MIN;
						Gain.intMax = (int)TILECOMPARE_VALUE.TILECOMPARE_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_ENABLE:
						Gain.intMin = (int)ENABLE_VALUE.ENABLE_MIN;
						Gain.intMax = (int)ENABLE_VALUE.ENABLE_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_POWERLAMP:
						// Beside volume, power lamp is the only gain here with literal limits:
						// 1..2, starting at 1.
						Gain.intMin = 1;
						Gain.intMax = 2;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_GROUPID:
						Gain.intMin = (int)GROUPID_VALUE.GROUPID_MIN;
						Gain.intMax = (int)GROUPID_VALUE.GROUPID_MAX;
						// Group ID starts at 1023 here, whereas CreatePSeries starts it at 0; both
						// take their limits from GROUPID_VALUE.
						Gain.intCurrent = 1023;
						break;
				}
			}

			// The model name is fixed per builder and does not depend on the model ID, type or
			// year stored by CreateOfflineProjector.
			m_LastModelName = "X462UN";

			// The error lists are created only when null, so running a builder again keeps the
			// existing lists and any entries in them instead of clearing them.
			if (m_CurrentErrorList == null)
			{
				m_CurrentErrorList = new ArrayList();
			}
			if (m_LastErrorList == null)
			{
				m_LastErrorList = new ArrayList();
			}
		}

		/// <summary>
		/// Identical to CreateXSeries except for the projector and model name strings and the group
		/// ID start value of 0.
		/// </summary>
		protected void CreatePSeries()
		{
			m_LastProjectorName = "P Series";
			m_LastFrequencyH = 0;
			m_LastFrequencyV = 0;
			m_LastSyncPolarity = 0;
			m_lngHoursRunningTotal = 0;
			m_lngHoursRunningOnTime = 0;
			m_strSerialNumber = "---";
			m_Temperature1.blnGetVal = false;
			m_Temperature1.srtVal = 0;
			m_Temperature2.blnGetVal = false;
			m_Temperature2.srtVal = 0;
			m_Temperature3.blnGetVal = false;
			m_Temperature3.srtVal = 0;
			m_LastInputSignal = (int)INPUT_SIGNAL.NO_SIGNAL;
			m_LastSoundSignal = (int)INPUT_SIGNAL.NO_SIGNAL;
			m_LastFanControl = (int)FAN_CTRL.NORMAL_FAN;
			m_LastPictureMode = (int)PICTURE_MODE.PICTURE_DYNAMIC;
			m_LastSize = (int)SIZE.NORMAL;
			m_LastSoundMuteState = (int)OFF_ON.OFF;
			m_LastOSDMuteState = (int)OFF_ON_GROUP.OFF_GROUP;
			m_LastRunningState = (int)RUNNING_STS.RUNNING;
			m_LastConnectState = (int)OFF_ON.OFF;
			m_LastExMode = (int)OFF_ON.OFF;

			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				switch (Gain.ID)
				{
					case GAIN_ID.GID_BRIGHTNESS:
						Gain.intMin = (int)BRIGHTNESS_VALUE.BRIGHTNESS_MIN;
						Gain.intMax = (int)BRIGHTNESS_VALUE.BRIGHTNESS_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_CONTRAST:
						Gain.intMin = (int)CONTRAST_VALUE.CONTRAST_MIN;
						Gain.intMax = (int)CONTRAST_VALUE.CONTRAST_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_SHARPNESS:
						Gain.intMin = (int)SHARPNESS_VALUE.SHARPNESS_MIN;
						Gain.intMax = (int)SHARPNESS_VALUE.SHARPNESS_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_BLACKLEVEL:
						Gain.intMin = (int)BLACKLEVEL_VALUE.BLACKLEVEL_MIN;
						Gain.intMax = (int)BLACKLEVEL_VALUE.BLACKLEVEL_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_HUE:
						Gain.intMin = (int)HUE_VALUE.HUE_MIN;
						Gain.intMax = (int)HUE_VALUE.HUE_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_COLOR:
						Gain.intMin = (int)COLOUR_VALUE.COLOUR_MIN;
						Gain.intMax = (int)COLOUR_VALUE.COLOUR_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_COLORTEMP:
						Gain.intMin = (int)COLORTEMP_VALUE.COLORTEMP_MIN;
						Gain.intMax = (int)COLORTEMP_VALUE.COLORTEMP_MAX;
						Gain.intCurrent = 32;
						break;
					case GAIN_ID.GID_VOLUME:
						Gain.intMin = 0;
						Gain.intMax = 31;
						Gain.intCurrent = 0;
						break;
					case GAIN_ID.GID_HPARTNUM:
						Gain.intMin = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MIN;
						Gain.intMax = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_VPARTNUM:
						Gain.intMin = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MIN;
						Gain.intMax = (int)TILEPARTNUM_VALUE.TILEPARTNUM_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_POSITION:
						Gain.intMin = (int)POSITION_VALUE.POSITION_MIN;
						Gain.intMax = (int)POSITION_VALUE.POSITION_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_TILECOMP:
						Gain.intMin = (int)TILECOMPARE_VALUE.TILECOMPARE_MIN;
						Gain.intMax = (int)TILECOMPARE_VALUE.TILECOMPARE_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_ENABLE:
						Gain.intMin = (int)ENABLE_VALUE.ENABLE_MIN;
						Gain.intMax = (int)ENABLE_VALUE.ENABLE_MAX;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_POWERLAMP:
						Gain.intMin = 1;
						Gain.intMax = 2;
						Gain.intCurrent = 1;
						break;
					case GAIN_ID.GID_GROUPID:
						Gain.intMin = (int)GROUPID_VALUE.GROUPID_MIN;
						Gain.intMax = (int)GROUPID_VALUE.GROUPID_MAX;
						Gain.intCurrent = 0;
						break;
				}
			}

			m_LastModelName = "P461";

			if (m_CurrentErrorList == null)
			{
				m_CurrentErrorList = new ArrayList();
			}
			if (m_LastErrorList == null)
			{
				m_LastErrorList = new ArrayList();
			}
		}

		
		// --------------------------------------------------------
		// <summary>
		//	 Power ON/OFF
		// </summary>
		// --------------------------------------------------------
		public void CommandSetPower(int intStatus)
		{
			// Only POWER_ON counts as on; any other value turns the projector off. Running state
			// and the running sense byte always change together, RUNNING with 0x2 and OFF with
			// 0x0.
			if (intStatus == (int)POWER_OFFON.POWER_ON)
			{
				m_LastRunningState = (int)RUNNING.RUNNING;
				m_bytRunningSense = (byte)0x2;
			}
			else
			{
				m_LastRunningState = (int)RUNNING.OFF;
				m_bytRunningSense = (byte)0x0;
			}
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 名称設定
		// </summary>
		// --------------------------------------------------------
		public void CommandSetProjectorName(string strName)
		{
			// Stored as given, with no length or null check.
			m_LastProjectorName = strName; 
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 PictureMute ON/OFF
		// </summary>
		// --------------------------------------------------------
		public void CommandSetPictureMute(int intStatus)
		{
			// The mute setters store the int as given without checking it against OFF_ON, so any
			// value passes straight through to the state fields.
			m_LastPictureMuteState = intStatus;
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 SoundMute ON/OFF
		// </summary>
		// --------------------------------------------------------
		public void CommandSetSoundMute(int intStatus)
		{
			m_LastSoundMuteState = intStatus;
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 OSDMute ON/OFF
		// </summary>
		// --------------------------------------------------------
		public void CommandSetOSDMute(int intStatus)
		{
			m_LastOSDMuteState = intStatus;
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 Freeze ON/OFF
		// </summary>
		// --------------------------------------------------------
		public void CommandSetFreeze(int intStatus)
		{
			// Only OFF_ON.ON freezes; every other value unfreezes, so the stored state is always a
			// plain bool.
			if (intStatus == (int)OFF_ON.ON)
			{
				m_blnFreezed = true;
			}
			else
			{
				m_blnFreezed = false;
			}
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 入力選択
		// </summary>
		// --------------------------------------------------------
		public void CommandSetInputTerminal(int intStatus)
		{
			m_LastInputSignal = intStatus; 
		}
		
		// --------------------------------------------------------
		// <summary>
		//	 ゲイン設定
		// </summary>
		// --------------------------------------------------------
		public void CommandSetGain(GAIN_ID GainID, GAIN_SUBCAT SubCat, int intValue)
		{
			// Scans the whole collection without stopping at the first match, so every entry with
			// the same ID and SubCat is updated. A value is stored only if it lies within that
			// entry's inclusive intMin..intMax, otherwise it is dropped with no error. Example
			// after CreateNP2000: volume range is 0..31, so 31 is stored while 32 leaves
			// intCurrent unchanged. An entry a builder skipped keeps its earlier limits, which
			// then decide what is accepted.
			foreach (GAIN_INFO Gain in m_GainCollection)
			{
				if (Gain.ID == (GAIN_ID)GainID)
				{
					if (Gain.SubCat == (GAIN_SUBCAT)SubCat)
					{
						if ((Gain.intMin <= intValue) && (Gain.intMax >= intValue))
						{
							Gain.intCurrent = intValue;
						}
					}
				}
			}
		}

		// --------------------------------------------------------
		// <summary>
		//	 機種情報設定
		// </summary>
		// --------------------------------------------------------
		public void CreateOfflineProjector(byte bytModelID, byte bytModelType, byte bytModelYear)
		{
			// 機種情報の設定
			m_bytModelID = bytModelID;
			m_bytModelType = bytModelType;
			m_bytModelYear = bytModelYear;

			// MACアドレスの値設定
			m_MacAddress = new byte[]{0x01, 0x23, 0x45, 0x67, 0x89, 0xAB};
			// Both MAC addresses are fixed six-byte arrays allocated anew on each call, and both
			// availability flags are set to true.
			m_MacAddress2 = new byte[]{0xFE, 0xDC, 0xBA, 0x98, 0x76, 0x54};
			m_blnMacAddressAvailable = true;
			m_blnMacAddress2Available = true;

			// Model ID 0 selects the X Series defaults; every other ID gets the P Series defaults.
			// Model type and year are stored above but play no part in the choice.
			if (bytModelID == 0)
			{
				CreateXSeries();
			}
			else
			{
				CreatePSeries();
			}
		}
		/// -------------------------------------------------------------------
		/// <summary>
		///     このクラスが使用しているすべてのリソースを解放
		/// </summary>
		/// <param name="disposing">
		///     リソースを解放する場合は true、
		///     リソースを解放しない場合は false
		/// </param>
		/// -------------------------------------------------------------------
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
		}

		/// -------------------------------------------------------------------
		/// <summary>
		///     このクラスが使用しているすべてのリソースを解放
		/// </summary>
		/// -------------------------------------------------------------------
		public void Dispose()
		{
			// 指示付きのデストラクタを呼び出します
			this.Dispose(true);

			// ガベッジコレクションでは、
			// リソースの解放を無視させます
			System.GC.SuppressFinalize(this);
		}
	}
}
