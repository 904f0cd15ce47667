/*
 * Runs one projector request per method on the worker thread and stores what comes back in this
 * instance's shared fields. Each method reads flags from the current profile to decide whether the
 * request is enabled. It then builds a CPdCommandData from the monitor ID, a command ID, an
 * optional parameter and the offline projector, and hands it to _SendCommand. The result is read
 * the same way everywhere: negative is a failure, positive is an interrupt that is turned into 0,
 * and 0 means the reply is parsed with AnalyzeData. Only a reply that parses updates fields such
 * as running hours, temperatures, serial number, error list, timing and the gain entries in
 * m_GainCollection. Every method reports a reply that fails to parse, while only the Get methods
 * report send failures, both through f_ProcessError when blProcessError is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using PelviNex;

namespace PJData
{
    /// <summary>
    /// Provide PJ data control functions
    /// </summary>
    public partial class CProjectorDataThread : CProjectorData, IDisposable
    {
        //************************************
        // Member functions
        //************************************

#region Member function dealing with transactions
        /// <summary>
        /// Prosessing the SET_FANMODE command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetFanModeProc(bool blProcessError, CThreadCommandBase command)
        {
            // Sends the fan state carried by the command and records it in m_LastFanControl once
            // the reply parses. Unlike the Get methods, a negative result from _SendCommand is
            // returned as it is, without any f_ProcessError call in this method.
            int iError;
            CPdCommandData cmd;

            // The explicit cast throws InvalidCastException if the queued command is not a
            // CThreadCommandSetFanMode, so this method must only be dispatched for that command
            // type.
            CThreadCommandSetFanMode cmdInfo = (CThreadCommandSetFanMode)command;

            // Examine the request profile
            bool FanControlEnabled = true;
            // The profile reference is copied into a local once, so every check below reads the
            // same profile object even if m_CurrentProfile is reassigned while this runs.
            CProfile Profile = m_CurrentProfile;
            // With no profile the flag keeps its default of true, so the fan request is enabled
            // when nothing says otherwise.
            if (Profile != null)
            {
                FanControlEnabled = Profile.SetFanControlEnabled;
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_FANMODE,
                cmdInfo.State,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, FanControlEnabled, blProcessError, command);
            // Result rule shared by every method in this file: below 0 is a failure, above 0 is an
            // interrupt, and exactly 0 means a reply is ready for AnalyzeData.
            if (iError >= 0)
            {
                if (iError != 0)
                {
                    // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                    iError = 0;
                }
                else
                {
                    // Analysis of data
                    if (cmd.AnalyzeData() < 0)
                    {
                        // Error in data
                        if (blProcessError)
                        {
                            // Cross-thread processing
                            f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                        }
                        // The negative code replaces the 0 from the send, so the caller sees the
                        // bad reply as a failure even when blProcessError suppressed the message.
                        iError = (int)Errors.ERR_READ_PJ;
                    }
                    else
                    {
                        // Only a parsed reply updates the cached state. A failed send, an
                        // interrupted send or a bad reply all keep the previous fan mode in
                        // m_LastFanControl.
                        m_LastFanControl = cmdInfo.State;
                    }
                }

            }

            // Returns 0 on success or interrupt, ERR_READ_PJ for a bad reply, or the unchanged
            // negative code from _SendCommand.
            return iError;
        }

        /// <summary>
        /// Prosessing the GET_TOTALTIME command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetHoursRunningTotalProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the cumulative running hours into m_lngHoursRunningTotal. Which profile flag
            // enables the request depends on whether the projector counts as standby or running at
            // this moment.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqTotalTime = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // Standby here means connected (neither CS_DISCONNECTED nor CS_CONNECTFAILED) with
                // m_LastRunningState not equal to 1. Example: a connected projector with running
                // state 0 picks ReqTotalTimeStandbyEnabled. A disconnected projector, or one with
                // running state 1, picks ReqTotalTimeEnabled.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqTotalTime = Profile.ReqTotalTimeStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqTotalTime = Profile.ReqTotalTimeEnabled;
                }
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_TOTALTIME,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqTotalTime, blProcessError, command);
            // On a send failure the original negative code is returned unchanged. blProcessError
            // only decides whether the failure is also reported.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The transport's last exception supplies the code for the report. When it is
                    // null, the generic ERR_READ_PJ is used instead, so f_ProcessError always
                    // receives a code.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // The message text is built from the command and the transport's last error,
                    // which may be null here. The report goes to a one-element list that holds
                    // only this instance's m_DataID.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // The hour count is the reply's second element, and the first element is not
                    // used here. Unboxing to int throws InvalidCastException if that element is
                    // not a boxed int.
                    m_lngHoursRunningTotal = (int)cmd.rcvDataList[1];
                }
            }

            return iError;
        }

        /// <summary>
        /// Prosessing the GET_ONTIME command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetHoursRunningOnTimeProc(bool blProcessError, CThreadCommandBase command)
        {
            // Follows the same flow as the total-hours read, but for the on-time counter, which is
            // stored in m_lngHoursRunningOnTime.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqOnTime = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // The standby test matches the total-hours method. Connected with
                // m_LastRunningState not 1 selects ReqOnTimeStandbyEnabled, and otherwise
                // ReqOnTimeEnabled is used, including while disconnected.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqOnTime = Profile.ReqOnTimeStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqOnTime = Profile.ReqOnTimeEnabled;
                }
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_ONTIME,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqOnTime, blProcessError, command);
            // A negative send result is reported when blProcessError is set and is then returned
            // as it is.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The transport's error code is used when there is one; ERR_READ_PJ covers a
                    // null LastError.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Builds the message from the command and the last error, then addresses it to
                    // this instance's m_DataID alone.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // Like the total-hours read, the counter is taken from reply element 1 and
                    // must be a boxed int. Nothing is stored on failure or interrupt, so the
                    // previous count remains.
                    m_lngHoursRunningOnTime = (int)cmd.rcvDataList[1];
                }
            }

            return iError;
        }

        /// <summary>
        /// Prosessing the SET_TEMPERATURE command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <param name="iNum">Temperature number</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetTemperatureProc(bool blProcessError, CThreadCommandBase command, int iNum)
        {
            // Sends a temperature request for sensor iNum, which is passed as the command
            // parameter. The reply is only checked with AnalyzeData, and no value from it is
            // stored.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqTemperature = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // iNum selects which pair of profile flags applies. Any value other than 1, 2 or 3
                // matches no case, so the request stays enabled and is still sent with that iNum.
                switch (iNum)
                {
                    case 1:
                        // This method decides standby with IsStandby for all three sensors, not
                        // with the inline connection and running-state test used by the getters.
                        if (IsStandby)
                        {
                            reqTemperature = Profile.ReqTemperature1StandbyEnabled;
                        }
                        else
                        {
                            reqTemperature = Profile.ReqTemperature1Enabled;
                        }
                        break;
                    case 2:
                        if (IsStandby)
                        {
                            reqTemperature = Profile.ReqTemperature2StandbyEnabled;
                        }
                        else
                        {
                            reqTemperature = Profile.ReqTemperature2Enabled;
                        }
                        break;
                    case 3:
                        if (IsStandby)
                        {
                            reqTemperature = Profile.ReqTemperature3StandbyEnabled;
                        }
                        else
                        {
                            reqTemperature = Profile.ReqTemperature3Enabled;
                        }
                        break;
                }
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_TEMPERATURE,
                iNum,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqTemperature, blProcessError, command);
            // A send failure is reported when blProcessError is set and is returned unchanged.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The error code comes from the transport's last exception, or is ERR_READ_PJ
                    // when there is none.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Both the message and the one-element target list are built from the current
                    // command and m_DataID.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    // A reply that fails AnalyzeData becomes ERR_READ_PJ whether or not it was
                    // reported.
                    iError = (int)Errors.ERR_READ_PJ;
                }
            }

            return iError;
        }

        /// <summary>
        /// Prosessing the GET_TEMPERATURE command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <param name="iNum">Temperature number</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetTemperatureProc(bool blProcessError, CThreadCommandBase command, Int32 iNum)
        {
            // Reads one temperature sensor, chosen by iNum, into the matching TEMPERATURE_INFO
            // (m_Temperature1, m_Temperature2 or m_Temperature3) and marks that entry as read.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqTemperature = true;
            // The storage target is chosen only inside the profile check. With no profile, or with
            // iNum outside 1 to 3, it stays null; the request is still sent and parsed, but the
            // value is not stored.
            TEMPERATURE_INFO temperature = null;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // Sensor 1 decides standby with the connection-status and running-state test,
                // while sensors 2 and 3 use IsStandby. A change to the standby rule must be made
                // in both styles to keep the sensors aligned.
                switch (iNum)
                {
                    case 1:
                        if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                            m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                            m_LastRunningState != 1)
                        {
                            // In the standby
                            reqTemperature = Profile.ReqTemperature1StandbyEnabled;
                        }
                        else
                        {
                            // In the running
                            reqTemperature = Profile.ReqTemperature1Enabled;
                        }
                        // Holds a reference to the shared entry, so writing to temperature below
                        // updates m_Temperature1 itself.
                        temperature = m_Temperature1;
                        break;
                    case 2:
                        if (IsStandby)
                        {
                            reqTemperature = Profile.ReqTemperature2StandbyEnabled;
                        }
                        else
                        {
                            reqTemperature = Profile.ReqTemperature2Enabled;
                        }
                        temperature = m_Temperature2;
                        break;
                    case 3:
                        if (IsStandby)
                        {
                            reqTemperature = Profile.ReqTemperature3StandbyEnabled;
                        }
                        else
                        {
                            reqTemperature = Profile.ReqTemperature3Enabled;
                        }
                        temperature = m_Temperature3;
                        break;
                }
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_TEMPERATURE,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqTemperature, blProcessError, command);
            // No sensor number is passed as a parameter to this request; iNum only chooses the
            // profile flag and the entry that receives the value.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The last transport exception provides the report code, with ERR_READ_PJ used
                    // when it is null.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Builds the report text from the command and the last error, addressed to
                    // m_DataID only.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    // A bad reply leaves the chosen entry untouched, so its earlier srtVal and
                    // blnGetVal remain.
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // Management information
                    Int32 value = (Int32)cmd.rcvDataList[1];
                    // The reading is reply element 1, unboxed as Int32 and narrowed to Int16.
                    // Under C#'s default unchecked conversion only the low 16 bits survive, so 25
                    // stays 25 but 70000 becomes 4464.
                    if (temperature != null)
                    {
                        temperature.srtVal = (Int16)value;
                        // blnGetVal records that srtVal now holds a value read from the projector
                        // rather than its initial state.
                        temperature.blnGetVal = true;
                    }
                }
            }

            return iError;
        }

        /// <summary>
        /// Prosessing the GET_SERIALNUMBER command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetSerialNumberProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the serial number string from reply element 0 into m_strSerialNumber. The
            // request is gated by ReqSerialNumberEnabled alone, with no separate standby flag.
            int iError;
            CPdCommandData cmd;

            bool reqSerialNumber = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // The same flag applies whether the projector is running, in standby or
                // disconnected.
                reqSerialNumber = Profile.ReqSerialNumberEnabled;
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqSerialNumber, blProcessError, command);
            // A send failure is reported when requested and is returned unchanged.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The transport's exception code is preferred, with ERR_READ_PJ used when no
                    // exception was recorded.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Builds the report from the command and the last error for this instance's
                    // m_DataID.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    // A bad reply keeps the previously stored serial number.
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // The cast throws if element 0 is not a string. A null element is accepted and
                    // stored as null.
                    m_strSerialNumber = (string)cmd.rcvDataList[0];
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the GET_ERROR command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command infomation</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetErrorStatusProc(bool blProcessError, CThreadCommandBase command)
        {
            // Replaces the contents of m_CurrentErrorList with the codes in the reply. The request
            // is gated by ReqRemarkEnabled in every connection state.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqRemark = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // With no profile, reqRemark stays true and the error codes are requested.
                reqRemark = Profile.ReqRemarkEnabled;
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_ERROR,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqRemark, blProcessError, command);
            // A send failure is reported when asked and is returned unchanged, and the current
            // list is not touched.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The code is taken from the last transport error, or is ERR_READ_PJ if that
                    // is null.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Builds the report from the command and last error for m_DataID.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    // A bad reply leaves m_CurrentErrorList exactly as it was.
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // The list is cleared only after the reply parses, so a failure or interrupt
                    // keeps the earlier codes, while a null rcvDataList leaves it empty. Example:
                    // a reply holding 3 and 7 leaves the list holding exactly 3 and 7, in reply
                    // order.
                    m_CurrentErrorList.Clear();
                    if (cmd.rcvDataList != null)
                    {
                        foreach (var item in cmd.rcvDataList)
                        {
                            // Each item must be a boxed Int32. Any other type throws
                            // InvalidCastException partway through, after the clear and some of
                            // the adds.
                            Int32 value = (Int32)item;
                            m_CurrentErrorList.Add(value);
                        }
                    }
                }

            }

            return iError;
        }



        /// <summary>
        /// Prosessing the GET_TIMING command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetTimingReportProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the input timing, storing sync polarity in m_LastSyncPolarity, horizontal
            // frequency in m_LastFrequencyH and vertical frequency in m_LastFrequencyV.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqInput = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // The request is off only when all three related flags for the current mode are
                // off, and any one of them turns it on. Example: in standby with only
                // ReqVFrequencyStandbyEnabled set, reqInput is true and all three values are still
                // read and stored.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    if (!Profile.ReqHFrequencyStandbyEnabled && !Profile.ReqVFrequencyStandbyEnabled &&
                        !Profile.ReqSyncPolarityStandbyEnabled)
                    {
                        reqInput = false;
                    }
                    else
                    {
                        reqInput = true;
                    }
                }
                else
                {
                    // In the running
                    if (!Profile.ReqHFrequencyEnabled && !Profile.ReqVFrequencyEnabled &&
                        !Profile.ReqSyncPolarityEnabled)
                    {
                        reqInput = false;
                    }
                    else
                    {
                        reqInput = true;
                    }
                }
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_TIMING,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqInput, blProcessError, command);
            // A send failure is reported when blProcessError is set and is returned unchanged.
            if (iError < 0)
            {
                if (blProcessError)
                {
                    // The transport's exception code is preferred; ERR_READ_PJ is used when there
                    // is none.
                    PelviNex.PjException lasterror = m_Transport.LastError;
                    int lasterrorcode;
                    if (lasterror != null)
                    {
                        lasterrorcode = (int)lasterror.Code;
                    }
                    else
                    {
                        lasterrorcode = (int)Errors.ERR_READ_PJ;
                    }

                    // Cross-thread processing
                    int parentID = m_DataID;
                    // Builds the report from the command and last error, addressed to m_DataID.
                    string msg = f_CreateResultString(command, m_Transport.LastError);
                    List<int> lineList = new List<int> { parentID };
                    f_ProcessError(msg, lineList, command, lasterrorcode);
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                    }
                    // A bad reply leaves all three timing fields at their previous values.
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    // The reply order is polarity, then H frequency, then V frequency. All three
                    // are written in one step, so they always come from the same reply, and each
                    // must be a boxed int.
                    ArrayList alData = cmd.rcvDataList;
                    m_LastSyncPolarity = (int)alData[0];
                    m_LastFrequencyH = (int)alData[1];
                    m_LastFrequencyV = (int)alData[2];
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the GET_BRIGHTNESS command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetBrightnessProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the brightness maximum and current value into the brightness entry of
            // m_GainCollection that has no subcategory.
            int iError;
            GAIN_INFO gpBrightness = null;
            CPdCommandData cmd;

            // Brightness search
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                // Only the first entry with GID_BRIGHTNESS and GSUB_NONE is used. It is zeroed
                // before the send, so a failure, interrupt or bad reply leaves max and current at
                // 0 instead of an older value.
                if (gain.ID == GAIN_ID.GID_BRIGHTNESS && gain.SubCat == GAIN_SUBCAT.GSUB_NONE)
                {
                    gpBrightness = gain;
                    gpBrightness.intMax = 0;
                    gpBrightness.intCurrent = 0;

                    break;
                }
            }

            // Examine the request profile
            bool reqBrightness = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // Connected with m_LastRunningState not 1 counts as standby and uses
                // ReqGainPictureStandbyEnabled; otherwise ReqGainPictureEnabled is used.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqBrightness = Profile.ReqGainPictureStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqBrightness = Profile.ReqGainPictureEnabled;
                }
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqBrightness, blProcessError, command);
            if (iError < 0)
            {
                // The two parameter-status codes are turned into 0 only when blProcessError is
                // true; with it false the negative code is returned. Example: ERR_PARAMETER_STATUS
                // with blProcessError true returns 0, sends no report and leaves the entry at 0/0.
                if (blProcessError)
                {
                    // Ignore BO (except FD,FE,FF)
                    if (iError != (int)Errors.ERR_PARAMETER_STATUS &&
                        iError != (int)Errors.ERR_PARAMETER_STATUS_LAMPOFF)
                    {
                        // Every other negative code is reported with the transport's error code,
                        // or with ERR_READ_PJ when LastError is null.
                        PelviNex.PjException lasterror = m_Transport.LastError;
                        int lasterrorcode;
                        if (lasterror != null)
                        {
                            lasterrorcode = (int)lasterror.Code;
                        }
                        else
                        {
                            lasterrorcode = (int)Errors.ERR_READ_PJ;
                        }

                        // Cross-thread processing
                        int parentID = m_DataID;
                        string msg = f_CreateResultString(command, m_Transport.LastError);
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, lasterrorcode);
                    }
                    else
                    {
                        // Ignore the error
                        iError = 0;
                    }
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        int parentID = m_DataID;
                        // Reports the bad reply through the list form of f_ProcessError, with only
                        // this instance's m_DataID in the list.
                        string msg = m_Resources.GetString("MsgRxCommandErrorMessage");
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, (int)Errors.ERR_READ_PJ);
                    }
                    // The entry stays at the zeros set before the send, so a bad reply reads as
                    // 0/0.
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    if (gpBrightness != null)
                    {
                        // Reply element 0 is the maximum and element 1 the current value. When no
                        // matching gain entry exists, the reply is parsed but nothing is stored.
                        gpBrightness.intMax = (int)cmd.rcvDataList[0];
                        gpBrightness.intCurrent = (int)cmd.rcvDataList[1];
                    }
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the SET_BRIGHTNESS command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetBrightnessProc(bool blProcessError, CThreadCommandBase command)
        {
            // Sends a new brightness value taken from the CThreadCommandSetGain. It is gated by
            // SetGainPictureEnabled in every state, and nothing is cached on success, so the gain
            // entry changes only when brightness is read again.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqGainPicture = true;
            // The cast throws InvalidCastException for any command that is not a
            // CThreadCommandSetGain.
            CThreadCommandSetGain cmdInfo = (CThreadCommandSetGain)command;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                reqGainPicture = Profile.SetGainPictureEnabled;
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS,
                cmdInfo.Value,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            // A negative result is returned without a report here. Only a reply that fails
            // AnalyzeData is reported, and then only when blProcessError is set.
            if (iError >= 0)
            {
                if (iError != 0)
                {
                    // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                    iError = 0;
                }
                else
                {
                    // Analysis of data
                    if (cmd.AnalyzeData() < 0)
                    {
                        if (blProcessError)
                        {
                            // Cross-thread processing
                            f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                        }
                        // A bad reply becomes ERR_READ_PJ even when no message was shown.
                        iError = (int)Errors.ERR_READ_PJ;
                    }
                }

            }

            return iError;
        }


        /// <summary>
        /// Prosessing the GET_CONTRAST command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetContrastProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the contrast maximum and current value into the contrast entry of
            // m_GainCollection with no subcategory, following the same steps as the brightness
            // read.
            int iError;
            GAIN_INFO gpContrast = null;
            CPdCommandData cmd;

            // Contrast search
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                // Only the first GID_CONTRAST entry with GSUB_NONE is used. Zeroing it first means
                // a failed or interrupted read leaves 0/0 behind.
                if (gain.ID == GAIN_ID.GID_CONTRAST && gain.SubCat == GAIN_SUBCAT.GSUB_NONE)
                {
                    gpContrast = gain;
                    gpContrast.intMax = 0;
                    gpContrast.intCurrent = 0;

                    break;
                }
            }

            // Examine the request profile
            bool reqGainPicture = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // Standby (connected with m_LastRunningState not 1) uses
                // ReqGainPictureStandbyEnabled; running or disconnected uses
                // ReqGainPictureEnabled. The same flag pair gates brightness, sharpness and black
                // level.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqGainPicture = Profile.ReqGainPictureStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqGainPicture = Profile.ReqGainPictureEnabled;
                }
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_CONTRAST,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            if (iError < 0)
            {
                // Parameter-status errors become 0 only when blProcessError is true; with it false
                // they are returned as negative codes.
                if (blProcessError)
                {
                    // Ignore BO (except FD,FE,FF)
                    if (iError != (int)Errors.ERR_PARAMETER_STATUS &&
                        iError != (int)Errors.ERR_PARAMETER_STATUS_LAMPOFF)
                    {
                        // Any other failure is reported with the transport code, or with
                        // ERR_READ_PJ when LastError is null.
                        PelviNex.PjException lasterror = m_Transport.LastError;
                        int lasterrorcode;
                        if (lasterror != null)
                        {
                            lasterrorcode = (int)lasterror.Code;
                        }
                        else
                        {
                            lasterrorcode = (int)Errors.ERR_READ_PJ;
                        }

                        // Cross-thread processing
                        int parentID = m_DataID;
                        string msg = f_CreateResultString(command, m_Transport.LastError);
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, lasterrorcode);
                    }
                    else
                    {
                        // Ignore the error
                        iError = 0;
                    }
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        int parentID = m_DataID;
                        // Reports through the list form of f_ProcessError, targeting m_DataID
                        // only.
                        string msg = m_Resources.GetString("MsgRxCommandErrorMessage");
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, (int)Errors.ERR_READ_PJ);
                    }
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    if (gpContrast != null)
                    {
                        // Element 0 is stored as the maximum and element 1 as the current value,
                        // and both must be boxed ints.
                        gpContrast.intMax = (int)cmd.rcvDataList[0];
                        gpContrast.intCurrent = (int)cmd.rcvDataList[1];
                    }
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the SET_CONTRAST command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetContrastProc(bool blProcessError, CThreadCommandBase command)
        {
            // Sends a new contrast value from the CThreadCommandSetGain, gated only by
            // SetGainPictureEnabled. No gain entry is updated here.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqGainPicture = true;
            // The explicit cast throws if the command is of another type.
            CThreadCommandSetGain cmdInfo = (CThreadCommandSetGain)command;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                reqGainPicture = Profile.SetGainPictureEnabled;
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_CONTRAST,
                cmdInfo.Value,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            // Send failures are returned unreported, and interrupts become 0.
            if (iError >= 0)
            {
                if (iError != 0)
                {
                    // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                    iError = 0;
                }
                else
                {
                    // Analysis of data
                    if (cmd.AnalyzeData() < 0)
                    {
                        if (blProcessError)
                        {
                            // Cross-thread processing
                            f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                        }
                        // A reply that fails to parse is returned as ERR_READ_PJ.
                        iError = (int)Errors.ERR_READ_PJ;
                    }
                }

            }

            return iError;
        }


        /// <summary>
        /// Prosessing the GET_SHARPNESS command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetSharpnessProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the sharpness maximum and current value into the sharpness entry of
            // m_GainCollection, following the same steps as the brightness and contrast reads.
            int iError;
            GAIN_INFO gpSharpness = null;
            CPdCommandData cmd;

            // Sharpness search
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                // The first GID_SHARPNESS entry with GSUB_NONE is chosen and zeroed, so any
                // unsuccessful read leaves it at 0/0.
                if (gain.ID == GAIN_ID.GID_SHARPNESS && gain.SubCat == GAIN_SUBCAT.GSUB_NONE)
                {
                    gpSharpness = gain;
                    gpSharpness.intMax = 0;
                    gpSharpness.intCurrent = 0;

                    break;
                }
            }

            // Examine the request profile
            bool reqGainPicture = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // The standby test and gain-picture flag pair match the other gain reads.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqGainPicture = Profile.ReqGainPictureStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqGainPicture = Profile.ReqGainPictureEnabled;
                }
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_SHARPNESS,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            if (iError < 0)
            {
                // With blProcessError true, ERR_PARAMETER_STATUS and ERR_PARAMETER_STATUS_LAMPOFF
                // are returned as 0 without a report; with it false, every negative code is
                // returned as it is.
                if (blProcessError)
                {
                    // Ignore BO (except FD,FE,FF)
                    if (iError != (int)Errors.ERR_PARAMETER_STATUS &&
                        iError != (int)Errors.ERR_PARAMETER_STATUS_LAMPOFF)
                    {
                        // Other failures report the transport's error code, or ERR_READ_PJ when
                        // there is no exception.
                        PelviNex.PjException lasterror = m_Transport.LastError;
                        int lasterrorcode;
                        if (lasterror != null)
                        {
                            lasterrorcode = (int)lasterror.Code;
                        }
                        else
                        {
                            lasterrorcode = (int)Errors.ERR_READ_PJ;
                        }

                        // Cross-thread processing
                        int parentID = m_DataID;
                        string msg = f_CreateResultString(command, m_Transport.LastError);
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, lasterrorcode);
                    }
                    else
                    {
                        // Ignore the error
                        iError = 0;
                    }
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        int parentID = m_DataID;
                        // Reports the bad reply to this instance's m_DataID through the list form
                        // of f_ProcessError.
                        string msg = m_Resources.GetString("MsgRxCommandErrorMessage");
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, (int)Errors.ERR_READ_PJ);
                    }
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    if (gpSharpness != null)
                    {
                        // Stores the maximum from element 0 and the current value from element 1,
                        // and only when a matching entry was found.
                        gpSharpness.intMax = (int)cmd.rcvDataList[0];
                        gpSharpness.intCurrent = (int)cmd.rcvDataList[1];
                    }
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the SET_SHARPNESS command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetSharpnessProc(bool blProcessError, CThreadCommandBase command)
        {
            // Sends a new sharpness value from the CThreadCommandSetGain, gated only by
            // SetGainPictureEnabled, without updating any cached gain entry.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqGainPicture = true;
            // The cast throws for any command that is not a CThreadCommandSetGain.
            CThreadCommandSetGain cmdInfo = (CThreadCommandSetGain)command;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                reqGainPicture = Profile.SetGainPictureEnabled;
            }


            // Create prarmeters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_SHARPNESS,
                cmdInfo.Value,
                m_opOfflineProjector);

            // Send commans
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            // Negative results are returned without a report, and interrupts become 0.
            if (iError >= 0)
            {
                if (iError != 0)
                {
                    // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                    iError = 0;
                }
                else
                {
                    // Analysis of data
                    if (cmd.AnalyzeData() < 0)
                    {
                        if (blProcessError)
                        {
                            // Cross-thread processing
                            f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                        }
                        // A reply that fails to parse is returned as ERR_READ_PJ.
                        iError = (int)Errors.ERR_READ_PJ;
                    }
                }

            }

            return iError;
        }


        /// <summary>
        /// Prosessing the GET_BLACKLEVEL command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _GetBlackLevelProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads the black-level maximum and current value into the black-level entry of
            // m_GainCollection, following the same pattern as the other gain reads.
            int iError;
            GAIN_INFO gpBlack = null;
            CPdCommandData cmd;

            // Black level search
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                // The first GID_BLACKLEVEL entry with GSUB_NONE is used. Zeroing it before the
                // send means an unsuccessful read leaves 0/0 rather than an older value.
                if (gain.ID == GAIN_ID.GID_BLACKLEVEL && gain.SubCat == GAIN_SUBCAT.GSUB_NONE)
                {
                    gpBlack = gain;
                    gpBlack.intMax = 0;
                    gpBlack.intCurrent = 0;

                    break;
                }
            }

            // Examine the request profile
            bool reqGainPicture = true;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                // Connected with m_LastRunningState not 1 selects the standby gain-picture flag,
                // and anything else selects the running flag.
                if (m_csConnectionStatus != CONNECTION_STATUS.CS_DISCONNECTED &&
                    m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                    m_LastRunningState != 1)
                {
                    // In the standby
                    reqGainPicture = Profile.ReqGainPictureStandbyEnabled;
                }
                else
                {
                    // In the running
                    reqGainPicture = Profile.ReqGainPictureEnabled;
                }
            }

            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL,
                null,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            if (iError < 0)
            {
                // The two parameter-status codes become 0 only when blProcessError is true;
                // otherwise the negative code is returned unchanged.
                if (blProcessError)
                {
                    // Ignore BO (except FD,FE,FF)
                    if (iError != (int)Errors.ERR_PARAMETER_STATUS &&
                        iError != (int)Errors.ERR_PARAMETER_STATUS_LAMPOFF)
                    {
                        // Other failures are reported with the transport's code, or with
                        // ERR_READ_PJ as the fallback.
                        PelviNex.PjException lasterror = m_Transport.LastError;
                        int lasterrorcode;
                        if (lasterror != null)
                        {
                            lasterrorcode = (int)lasterror.Code;
                        }
                        else
                        {
                            lasterrorcode = (int)Errors.ERR_READ_PJ;
                        }

                        // Cross-thread processing
                        int parentID = m_DataID;
                        string msg = f_CreateResultString(command, m_Transport.LastError);
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, lasterrorcode);
                    }
                    else
                    {
                        // Ignore the error
                        iError = 0;
                    }
                }
            }
            else if (iError != 0)
            {
                // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                iError = 0;
            }
            else
            {
                // Analysis of data
                if (cmd.AnalyzeData() < 0)
                {
                    // Error in data
                    if (blProcessError)
                    {
                        // Cross-thread processing
                        int parentID = m_DataID;
                        // Sends the receive-error message to m_DataID through the list form of
                        // f_ProcessError.
                        string msg = m_Resources.GetString("MsgRxCommandErrorMessage");
                        List<int> lineList = new List<int> { parentID };
                        f_ProcessError(msg, lineList, command, (int)Errors.ERR_READ_PJ);
                    }
                    iError = (int)Errors.ERR_READ_PJ;
                }
                else
                {
                    if (gpBlack != null)
                    {
                        // Element 0 becomes the maximum and element 1 the current value, each
                        // unboxed as int.
                        gpBlack.intMax = (int)cmd.rcvDataList[0];
                        gpBlack.intCurrent = (int)cmd.rcvDataList[1];
                    }
                }
            }

            return iError;
        }


        /// <summary>
        /// Prosessing the SET_BLACKLEVEL command
        /// </summary>
        /// <param name="blProcessError">Display the error message</param>
        /// <param name="command">Command information</param>
        /// <returns>0: Success, Negative number: Error message</returns>
        protected int _SetBlackLevelProc(bool blProcessError, CThreadCommandBase command)
        {
            // Sends a new black-level value from the CThreadCommandSetGain, gated by
            // SetGainPictureEnabled in every state. Nothing is cached after a successful reply.
            int iError;
            CPdCommandData cmd;

            // Examine the request profile
            bool reqGainPicture = true;
            // The explicit cast throws InvalidCastException if the command has another type.
            CThreadCommandSetGain cmdInfo = (CThreadCommandSetGain)command;
            CProfile Profile = m_CurrentProfile;
            if (Profile != null)
            {
                reqGainPicture = Profile.SetGainPictureEnabled;
            }


            // Create parameters
            cmd = new CPdCommandData(
                m_MonitorID,
                CPdCommandData.PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL,
                cmdInfo.Value,
                m_opOfflineProjector);

            // Send command
            iError = _SendCommand(cmd, reqGainPicture, blProcessError, command);
            // Send failures are returned without a report, and an interrupt becomes 0.
            if (iError >= 0)
            {
                if (iError != 0)
                {
                    // Interrupt(Threads are alternation operation multitasking, so such a state is no an error)
                    iError = 0;
                }
                else
                {
                    // Analysis of data
                    if (cmd.AnalyzeData() < 0)
                    {
                        if (blProcessError)
                        {
                            // Cross-thread processing
                            f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, (int)Errors.ERR_READ_PJ);
                        }
                        // A reply that fails to parse becomes ERR_READ_PJ whether or not it was
                        // reported.
                        iError = (int)Errors.ERR_READ_PJ;
                    }
                }
            }
            // Returns 0 on success or interrupt, ERR_READ_PJ for a bad reply, or the negative code
            // from _SendCommand.
            return iError;
        }

#endregion   //Member function dealing with transactions
    }
}
