/*
 * Runs the per-projector worker commands for a multi-display tile setup: reading and writing
 * picture and layout values, fixing the tile layout, blinking contrast or showing a display ID for
 * identification, saving settings, and connecting or reconnecting the transport. Most command
 * handlers follow the same sequence. They check for a user stop, check the connection, dispatch to
 * `_Get*` or `_Set*` routines through `_CommandProc` delegates, and end with either
 * `f_ProcessCompleted` or `f_ProcessError`. Shared state is `m_Transport`, `m_csConnectionStatus`,
 * `m_CurrentProfile`, `m_intOfflineMode` and the multi-monitor mutex. In online mode, the connect
 * routines take the mutex before opening the transport and release it on each failure exit they
 * handle.
 */
#pragma warning disable 1591

namespace PJData
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Threading;
    using PelviNex;

    /// <summary>
    ///   マルチディスプレイタイル制御用クラスです。子プロジェクタに対する操作を行います。
    /// </summary>
    public partial class CProjectorDataThread : CProjectorData, IDisposable
    {
        #region コマンド

        #region コマンド処理関数

        /// <summary>
        /// コマンド変化量通知処理です。
        /// </summary>
        protected void GetAllGainProc(CThreadCommandBase command)
        {
            // The list fixes the read order: power status first, then the picture values, then
            // volume, partition numbers, position, tile compensation, enable and power lamp.
            // Reordering these lines changes the order in which values are requested from the
            // projector.
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            al.Add(new _CommandProc(_GetPowerStatusProc));
            al.Add(new _CommandProc(_GetBrightnessProc));
            al.Add(new _CommandProc(_GetContrastProc));
            al.Add(new _CommandProc(_GetSharpnessProc));
            al.Add(new _CommandProc(_GetBlackLevelProc));
            al.Add(new _CommandProc(_GetHueProc));
            al.Add(new _CommandProc(_GetColorProc));
            al.Add(new _CommandProc(_GetColorTempProc));
            al.Add(new _CommandProc(_GetVolumeProc));
            al.Add(new _CommandProc(_GetHPartitionNumberProc));
            al.Add(new _CommandProc(_GetVPartitionNumberProc));
            al.Add(new _CommandProc(_GetPositionProc));
            al.Add(new _CommandProc(_GetTileCompProc));
            al.Add(new _CommandProc(_GetEnableProc));
            al.Add(new _CommandProc(_GetPowerLampProc));

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                // A stop requested before any read is reported with code -10 through the list
                // overload of `f_ProcessError`. Nothing is read and no completion is sent.
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
            }
            else
            {
                // When no connection exists, the method ends here and neither completion nor an
                // error is reported from this method.
                if (this.f_IsConnectionExist(true, command) == true)
                {
                    foreach (_CommandProc method in al)
                    {
                        // The stop check runs before every getter, so a stop between two reads
                        // ends the loop at once. Values already read stay as they are, and no
                        // completion is sent.
                        if (this.CheckStop(true) == true)
                        {
                            this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, -10); //やめる
                            return;
                        }
                        // The getter's return value is discarded, so one failing read does not
                        // stop the remaining reads or prevent the completion below.
                        method.Invoke(true, command);
                    }

                    //---[完了]
                    this.f_ProcessCompleted(null, this.m_DataID, command);

                    //---[終了]
                }
            }
        }

        /// <summary>
        /// コマンドプロップ値取得処理です。
        /// </summary>
        protected void GetGainProc(CThreadCommandBase command)
        {
            // `proc` is declared outside the loop and reassigned for each requested gain ID before
            // being added to the list.
            _CommandProc proc = null;
            // The cast throws `InvalidCastException` if the command is not a
            // `CThreadCommandGetGain`, because `GainIDList` is only available on that type.
            CThreadCommandGetGain cmd = (CThreadCommandGetGain)command;
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            //----[子プロジェクタコマンド処理割り当て]
            foreach (CThreadCommandBase.GAIN_DETAIL_NO gainno in cmd.GainIDList)
            {
                // Maps each requested ID to its getter in request order. For example,
                // `[GDN_CONTRAST, GDN_BRIGHT]` reads contrast and then brightness, and an ID
                // listed twice is read twice. Unlike `GetAllGainProc`, there is no case for power
                // status.
                switch (gainno)
                {
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT:
                    proc = new _CommandProc(this._GetBrightnessProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST:
                    proc = new _CommandProc(this._GetContrastProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_SHARP:
                    proc = new _CommandProc(this._GetSharpnessProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BLACKLEVEL:
                    proc = new _CommandProc(this._GetBlackLevelProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HUE:
                    proc = new _CommandProc(this._GetHueProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLOR:
                    proc = new _CommandProc(this._GetColorProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLORTEMP:
                    proc = new _CommandProc(this._GetColorTempProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME:
                    proc = new _CommandProc(this._GetVolumeProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HPARTNUM:
                    proc = new _CommandProc(this._GetHPartitionNumberProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VPARTNUM:
                    proc = new _CommandProc(this._GetVPartitionNumberProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_POSITION:
                    proc = new _CommandProc(this._GetPositionProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_TILECOMP:
                    proc = new _CommandProc(this._GetTileCompProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_ENABLE:
                    proc = new _CommandProc(this._GetEnableProc);
                    break;
                case CThreadCommandBase.GAIN_DETAIL_NO.GDN_POWERLAMP:
                    proc = new _CommandProc(this._GetPowerLampProc);
                    break;
                }
                al.Add(proc);
            }

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                // The whole delegate list is built before this stop check. A stop at this point
                // discards the list and reports -10 without reading anything.
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
            }
            else
            {
                if (this.f_IsConnectionExist(true, command) == true)
                {
                    // With an empty `GainIDList`, the loop runs zero times and completion is still
                    // sent, as long as there was no stop and the connection exists.
                    foreach (_CommandProc method in al)
                    {
                        if (this.CheckStop(true) == true)
                        {
                            this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, -10); //やめる
                            return;
                        }
                        // As in `GetAllGainProc`, the getter's result is ignored, and only a stop
                        // request can cut the sequence short.
                        method.Invoke(true, command);
                    }

                    //---[完了]
                    this.f_ProcessCompleted(null, this.m_DataID, command);

                    //---[終了]
                }
            }
        }

        /// <summary>
        /// コマンドプロップ値設定処理です。
        /// </summary>
        protected void SetGainProc(CThreadCommandBase command)
        {
            // `proc` is always assigned by the switch below, or the method returns in the default
            // case before `proc` is used.
            _CommandProc proc;

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                // The stop check runs before the connection check, so a stopped command never
                // touches the connection.
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
                return;
            }

            // When there is no connection, the method returns without a completion or error report
            // of its own.
            if (this.f_IsConnectionExist(true, command) == false)
            {
                return;
            }

            //----[子プロジェクタコマンド処理割り当て]
            switch (((CThreadCommandSetGain)command).GainID)
            {
            // Exactly one setter runs per command, chosen by `GainID` from the
            // `CThreadCommandSetGain`. The cast fails for any other command type.
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT:
                proc = new _CommandProc(this._SetBrightnessProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST:
                proc = new _CommandProc(this._SetContrastProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_SHARP:
                proc = new _CommandProc(this._SetSharpnessProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BLACKLEVEL:
                proc = new _CommandProc(this._SetBlackLevelProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HUE:
                proc = new _CommandProc(this._SetHueProc);
                break;
            
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLOR:
                proc = new _CommandProc(this._SetColorProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLORTEMP:
                proc = new _CommandProc(this._SetColorTempProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME:
                proc = new _CommandProc(this._SetVolumeProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HPARTNUM:
                proc = new _CommandProc(this._SetHPartitionNumberProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VPARTNUM:
                proc = new _CommandProc(this._SetVPartitionNumberProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_POSITION:
                proc = new _CommandProc(this._SetPositionProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_TILECOMP:
                proc = new _CommandProc(this._SetTileCompProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_ENABLE:
                proc = new _CommandProc(this._SetEnableProc);
                break;
            case CThreadCommandBase.GAIN_DETAIL_NO.GDN_POWERLAMP:
                proc = new _CommandProc(this._SetPowerLampProc);
                break;
            default:
                // An unmatched `GainID` ends the command with neither completion nor error
                // reported.
                return;
            }
            // A negative return means the set failed. The reported code is the transport's
            // `LastError.Code`, or -402 when `LastError` is null. For example, a failure with no
            // transport error object is reported with -402 and a trailing 0.
            if (proc.Invoke(true, command) < 0)
            {
                PjException pe;
                int errcode;
                pe = this.m_Transport.LastError;
                if (pe != null)
                {
                    errcode = (int)pe.Code;
                }
                else
                {
                    errcode = -402;
                }
                // The message text is also built from `LastError`, so the text and the code
                // describe the same transport error.
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), new List<int>() { this.m_DataID }, command, errcode, 0);
            }
            else
            {
                //---[完了]
                this.f_ProcessCompleted(null, this.m_DataID, command);

                //---[終了]
            }
        }

        /// <summary>
        /// レイアウト固定設定処理を行います。
        /// </summary>
        protected void SetLayoutFixProc(CThreadCommandBase command)
        {
            // The cast requires a `CThreadCommandSetLayoutFix`. `HPartNum`, `VPartNum` and
            // `Command` are all read from it.
            CThreadCommandSetLayoutFix cmd = (CThreadCommandSetLayoutFix) command;
            int rval = 0;
            // `result` keeps the most recent tolerated negative code (-504 or -501) on the
            // schedule path. It decides between completion and error at the end.
            int result = 0;
            CProfile cp;
            CThreadCommandSetGain cgs;

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
                return;
            }

            if (this.f_IsConnectionExist(true, command) == false)
            {
                return;
            }

            // プロファイル判定
            cp = this.m_CurrentProfile;
            // A profile that disallows multi-settings ends the command as completed without
            // sending anything. A null profile does not block the layout fix.
            if ((cp != null) && (cp.SetMultiSettingsEnabled == false))
            {
                // `rflag` is always false inside this branch. It only feeds the trace message.
                bool rflag = cp.SetMultiSettingsEnabled;
                Trace.WriteLine(
                    String.Format(
                        "SetLayoutFixProc プロファイル無効:SetMultiSettingsEnabled={0}",
                        rflag.ToString()));
                this.f_ProcessCompleted(null, this.m_DataID, command);
                return;
            }

            //----[処理分岐]
            cgs = new CThreadCommandSetGain();
            // There are two paths. A plain layout fix stops at the first negative result. A
            // scheduled layout fix tolerates -504 and -501 and carries on.
            if (cmd.Command != CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule)
            {
                // The single `cgs` object is reused for every step, and all four fields are
                // reassigned before each call, so no value leaks from one step into the next.
                cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_ENABLE;
                cgs.SubNumber = 0;
                cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
                cgs.Value = 2;
                // The setter is called with false, and any failure is reported here with `rval`
                // itself as the code. `SetGainProc`, by contrast, passes true and takes the code
                // from `LastError`.
                rval = this._SetEnableProc(false, cgs);
                if (rval < 0)
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }

                //_setHPartitionNumber．パラメータ値は子プロジェクタ座標で表現した(1～24)
                cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_HPARTNUM;
                // `SubNumber` and `Mode` are set again even though they already hold these values
                // from the enable step.
                cgs.SubNumber = 0;
                cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
                cgs.Value = cmd.HPartNum;
                rval = this._SetHPartitionNumberProc(false, cgs);
                if (rval < 0)
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
                // The cached horizontal count is updated only after the set succeeds, so a failed
                // set leaves the previous cached value.
                this.HPartitionNumberCurrent = cmd.HPartNum;

                //_SetVPartitionNumber．パラメータ値は子プロジェクタ座標で表現した(1～24)
                cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_VPARTNUM;
                cgs.SubNumber = 0;
                cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
                cgs.Value = cmd.VPartNum;
                rval = this._SetVPartitionNumberProc(false, cgs);
                if (rval < 0)
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
                // As with the horizontal count, the vertical cache changes only after a successful
                // set.
                this.VPartitionNumberCurrent = cmd.VPartNum;

                // A negative result from the position step was already reported there, so
                // saving and completion are skipped.
                if (f_SetPositionProcForLayoutFix(cmd) >= 0)
                {
                    // Saving receives the original layout command, not `cgs`.
                    rval = this._SetSaveSetting(false, command);
                    if (rval < 0)
                    {
                        this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                        return;
                    }
                    //---[完了]
                    this.f_ProcessCompleted(null, this.m_DataID, command);
                    //---[終了]
                }
                // This return keeps the plain layout fix from falling into the scheduled sequence
                // below.
                return;
            }

            // レイアウト設定
            cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_ENABLE;
            cgs.SubNumber = 0;
            cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
            cgs.Value = 2;
            // This is the same enable step as the plain path, with a different error policy.
            rval = this._SetEnableProc(false, cgs);
            if (rval < 0)
            {
                // `result` is set before the tolerance test. A tolerated -504 or -501 lets the
                // sequence continue, but the final check still reports an error. For example, if
                // enable returns -504 and every later step succeeds, all steps run and the command
                // ends with `f_ProcessError(..., -504)`.
                result = rval;
                if ((rval == -504) ||
                    (rval == -501))
                {
                    //--[設定済み、設定中は正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }

            cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_HPARTNUM;
            cgs.SubNumber = 0;
            cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
            cgs.Value = cmd.HPartNum;
            // A tolerated code here overwrites any earlier one in `result`. For example, if enable
            // gives -501 and this step gives -504, -504 is reported at the end.
            rval = _SetHPartitionNumberProc(false, cgs);
            if (rval < 0)
            {
                result = rval;
                if ((rval == -504) ||
                    (rval == -501))
                {
                    //--[設定済み、設定中は正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }
            // The horizontal cache is updated even when the set returned -504 or -501.
            this.HPartitionNumberCurrent = cmd.HPartNum;

            cgs.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_VPARTNUM;
            cgs.SubNumber = 0;
            cgs.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
            cgs.Value = cmd.VPartNum;
            rval = _SetVPartitionNumberProc(false, cgs);
            if (rval < 0)
            {
                result = rval;
                if ((rval == -504) ||
                    (rval == -501))
                {
                    //--[設定済み、設定中は正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }
            // The vertical cache is updated even when the set returned -504 or -501, mirroring the
            // horizontal step.
            this.VPartitionNumberCurrent = cmd.VPartNum;

            //----[ポジション設定]
            rval = this.f_SetPositionProcForLayoutFix(cmd);
            // This is the only step that returns on an untolerated code without calling
            // `f_ProcessError` in this method.
            if (rval < 0)
            {
                result = rval;
                if ((rval == -504) ||
                    (rval == -501))
                {
                    //--[設定済み、設定中は正常扱い]
                }
                else
                {
                    return;
                }
            }

            //----[保存設定部分の関数呼び出し]
            rval = this._SetSaveSetting(false, command);
            if (rval < 0)
            {
                result = rval;
                if ((rval == -504) ||
                    (rval == -501))
                {
                    //--[設定済み、設定中は正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }

            // Only a run with no negative result at all counts as completed. Any tolerated code
            // still ends the command in `f_ProcessError`.
            if (result >= 0)
            {
                //---[完了]
                this.f_ProcessCompleted(null, this.m_DataID, command);

                //---[終了]
            }
            else
            {
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, result);
                return;
            }
        }

        /// <summary>
        /// 表示色ID設定処理
        /// </summary>
        protected void FuncIdentificationProc(CThreadCommandBase command)
        {
            // The identification command is cast here, but only its base form is used below, for
            // stop and connection checks and for reporting.
            CThreadCommandIdentification cmd = (CThreadCommandIdentification) command;
            CThreadCommandSetGain sg;
            CProfile cp;
            CThreadCommandGetGain gg;
            int initvalue;
            int initmaxvalue;
            int initminvalue;
            int rval;

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
                return;
            }

            if (this.f_IsConnectionExist(true, command) == false)
            {
                return;
            }

            // When the profile is null, both profile checks are skipped and the contrast blink
            // runs unconditionally.
            cp = this.m_CurrentProfile;
            if (cp != null)
            {
                // OSD表示ON/OFF制御
                if (cp.UseDisplayIDEnabled)
                {
                    // When the profile supports a display ID, that single command replaces the
                    // blink entirely. Its result is reported and the method returns either way.
                    rval = this._SetDisplayIDProc(true, command);
                    if (rval < 0)
                    {
                        PjException pe;
                        int errcode;
                        pe = this.m_Transport.LastError;
                        if (pe != null)
                        {
                            errcode = (int)pe.Code;
                        }
                        else
                        {
                            errcode = -402;
                        }
                        this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, errcode);
                    }
                    else
                    {
                        //---[完了]
                        this.f_ProcessCompleted(null, this.m_DataID, command);
                        //---[終了]
                    }
                    return;
                }

                // 点滅制御
                // プロファイル判定
                if ((cp.ReqGainPictureEnabled == false) || (cp.SetGainPictureEnabled == false))
                {
                    bool rflag = cp.ReqGainPictureEnabled;
                    Trace.WriteLine(
                        String.Format(
                            "FuncIdentificationProc プロファイル無効:ReqGainPictureEnabled={0},SetGainPictureEnabled={1}",
                            rflag.ToString(),
                            cp.SetGainPictureEnabled));
                    // The second trace line repeats that the profile is not valid, without the
                    // flag values.
                    Trace.WriteLine("FuncIdentificationProc プロファイル無効");

                    this.f_ProcessCompleted(null, this.m_DataID, command);
                    return;
                }
            }

            //----[コントラストゲイン値を取得]
            gg = new CThreadCommandGetGain();
            // `gg` is a separate get command built only to drive `_GetContrastProc`. The incoming
            // command is not passed to the getter.
            gg.GainIDList.Add(CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST);
            // A failed contrast read ends the method without this method calling `f_ProcessError`
            // or `f_ProcessCompleted`.
            if (this._GetContrastProc(true, gg) < 0)
            {
                return;
            }
            // The current, maximum and minimum values are captured right after the read, before
            // any set below changes contrast.
            initvalue = this.ContrastCurrent;
            initmaxvalue = this.ContrastMax;
            initminvalue = this.ContrastMin;

            sg = new CThreadCommandSetGain();
            // 処理１ -> コントラスト最小値,1秒待ち
            sg.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST;
            sg.SubNumber = 0;
            sg.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
            // The `int` values are cast to `short`, so a value outside the `short` range would
            // wrap. For example, with min 0, max 100 and current 50, the sequence writes 0, waits,
            // writes 100, waits, then writes 50 back.
            sg.Value = (short)initminvalue;
            if (this._SetContrastProc(true, sg) < 0)
            {
                PjException pe;
                int errcode;
                pe = this.m_Transport.LastError;
                if (pe != null)
                {
                    errcode = (int)pe.Code;
                }
                else
                {
                    errcode = -402;
                }
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, errcode);
                return;
            }
            // `Thread.Sleep` blocks this worker thread for 1000 ms, and no stop check runs during
            // the blink.
            System.Threading.Thread.Sleep(1000);

            // 処理2 -> コントラスト最大値,1秒待ち
            sg.Value = (short)initmaxvalue;
            // Only `Value` changes. `GainID`, `SubNumber` and `Mode` are kept from the first step.
            if (this._SetContrastProc(true, sg) < 0)
            {
                PjException pe;
                int errcode;
                pe = this.m_Transport.LastError;
                if (pe != null)
                {
                    errcode = (int)pe.Code;
                }
                else
                {
                    errcode = -402;
                }
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, errcode);
                return;
            }
            System.Threading.Thread.Sleep(1000);

            // 処理3 -> コントラスト元値
            sg.Value = (short)initvalue;
            // The third write puts the contrast read at the start of the method back on the
            // projector.
            if (this._SetContrastProc(true, sg) < 0)
            {
                PjException pe;
                int errcode;
                pe = this.m_Transport.LastError;
                if (pe != null)
                {
                    errcode = (int)pe.Code;
                }
                else
                {
                    errcode = -402;
                }
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, errcode);
                return;
            }

            //---[完了]
            this.f_ProcessCompleted(null, this.m_DataID, command);

            //---[終了]
        }

        /// <summary>
        /// 保存設定処理です。
        /// </summary>
        protected void SetSaveSettingProc(CThreadCommandBase command)
        {
            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
                return;
            }

            if (this.f_IsConnectionExist(true, command) == false)
            {
                return;
            }

            // The save routine is called with true. On failure, the code comes from `LastError`,
            // or -402 when it is null, and the list overload of `f_ProcessError` is used.
            if (this._SetSaveSetting(true, command) < 0)
            {
                PjException pe;
                int errcode;
                pe = this.m_Transport.LastError;
                if (pe != null)
                {
                    errcode = (int)pe.Code;
                }
                else
                {
                    errcode = -402;
                }
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), new List<int>() { this.m_DataID }, command, errcode, 0);
            }
            else
            {
                //---[完了]
                this.f_ProcessCompleted(null, this.m_DataID, command);
            }
        }

        /// <summary>
        /// スケジュール設定処理です。
        /// </summary>
        protected void SetTileMatrixProcSchedule(CThreadCommandBase command)
        {
            int rval;
            int result;

            //----[ユーザによる停止確認]
            if (this.CheckStop(true) == true)
            {
                this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), new List<int>() { this.m_DataID }, command, -10, 0); //やめる
                return;
            }

            if (this.f_IsConnectionExist(true, command) == false)
            {
                return;
            }

            result = 0;
            // 子プロジェクタにコマンド送信
            rval = this._SetEnableProc(false, command);
            if (rval < 0)
            {
                result = rval;
                // -504 and -501 let the sequence go on to saving. Because `result` keeps the code,
                // the final check still reports it as an error.
                if (rval == -504)
                {
                    //--[正常扱い]
                }
                else if (rval == -501)
                {
                    //--[正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }
 
            //----[保存設定部分の関数呼び出し]
            rval = this._SetSaveSetting(false, command);
            // The save step uses the same tolerance as the enable step. A tolerated save code
            // overwrites the one from the enable step in `result`.
            if (rval < 0)
            {
                result = rval;
                if (rval == -504)
                {
                    //--[正常扱い]
                }
                else if (rval == -501)
                {
                    //--[正常扱い]
                }
                else
                {
                    this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, rval);
                    return;
                }
            }

            // The command completes only when both steps returned non-negative values.
            if (result >= 0)
            {
                //---[完了]
                this.f_ProcessCompleted(null, this.m_DataID, command);

                //---[終了]
            }
            else
            {
                this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, result);
                return;
            }
        }

        #endregion

        #region コマンド処理共通部分

        /// <summary>
        /// 接続確立部分の関数（Transportがnullならインスタンス生成から）
        /// </summary>
        protected int _ConnectProc(
            [MarshalAs(UnmanagedType.U1)]bool blProcessError, 
            CThreadCommandBase command)
        {
            // The cast requires a `CThreadCommandConnect`, which supplies the link type, name and
            // number used for the connection.
            CThreadCommandConnect cmd = (CThreadCommandConnect)command;
            switch (this.m_intOfflineMode)
            {
                case OFFLINE_MODE.OM_ONLINE:
                case OFFLINE_MODE.OM_ONLINE_CHANGING:
                default:
                    // `OM_ONLINE_CHANGING` is turned into `OM_ONLINE` before connecting, so later
                    // calls take the plain online path. Any mode not listed also connects online.
                    if (this.m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
                    {
                        this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
                    }

                    // 通信インスタンス作成
                    if (this.m_Transport != null)
                    {
                        // An existing transport is disposed and its mutex released before a new
                        // one is opened. This keeps each `f_SetMultiMonitorMutex` matched by one
                        // release.
                        this.m_Transport.Dispose();
                        m_Transport = null;
                        this.f_ReleaseMultiMonitorMutex();
                    }

                    // 子プロジェクタの通信インスタンス作成と接続処理
                    this.f_SetMultiMonitorMutex();
                     
                    // `_Connect` is virtual. When it fails and `blProcessError` is true, it has
                    // already reported the failure itself.
                    this.m_Transport = this._Connect(blProcessError, cmd.Type, cmd.Name, cmd.Number, command);
                    // A null transport marks the connection as failed, gives up the mutex and
                    // returns -1.
                    if (this.m_Transport == null)
                    {
                        this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTFAILED;
                        this.f_ReleaseMultiMonitorMutex();
                        return -1;
                    }
                    else
                    {
                        // A transport that exists but carries an error is treated as a failed
                        // connection. The error is kept in `m_LastPjException` and its code is
                        // returned as an `int`.
                        if (this.m_Transport.LastError.Code != PjException.ErrorCode.NOERROR)
                        {
                            // 転送エラー
                            this.m_LastPjException = this.m_Transport.LastError;
                            if (blProcessError == true)
                            {
                                PjException pe = this.m_LastPjException;
                                int errcode;
                                if (pe != null)
                                {
                                    errcode = (int)pe.Code;
                                }
                                else
                                {
                                    errcode = -402;
                                }
                                this.f_ProcessError(
                                    this.f_CreateResultString(command, this.m_LastPjException), this.m_DataID, command, errcode);
                            }
                            // The code is read before the status change and mutex release, and it
                            // is the value returned to the caller.
                            PjException.ErrorCode rerror = this.m_Transport.LastError.Code;
                            this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTFAILED;
                            this.f_ReleaseMultiMonitorMutex();
                            return (int)rerror;
                        }
                        if (this.m_Transport != null)
                        {
                            // Progress, send and response handlers are attached only once the
                            // transport has connected without error.
                            this.m_Transport.OnProgress += new PjControl.ProgressEventHandler(this.f_ProgressUpdate);
                            this.m_Transport.OnSend += new PjControl.SendEventHandler(this.f_OnSendProc);
                            this.m_Transport.OnResponse += new PjControl.ResponseEventHandler(this.f_OnResponseProc);
                        }

                        this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTED;
                        this.m_Transport.SendInterval = 6000000L;

                        int rval;
                        // 子プロジェクタのモニタ設定情報取得
                        rval = this._GetMonitorSettingInfo(blProcessError, command);
                        // On -5, the transport is disconnected, flagged, released, disposed and
                        // set to null. A later `_ReConnectProc` then rebuilds it from the stored
                        // connection parameters, or returns -1 if they are not set.
                        if (rval == -5)
                        {
                            this.m_csConnectionStatus = CONNECTION_STATUS.CS_UNCONNECTION;
                            this.m_blnTransportError = true;
                            this.m_Transport.Disconnect();
                            this.f_ReleaseMultiMonitorMutex();
                            if (this.m_Transport != null)
                            {
                                this.m_Transport.Dispose();
                            }
                            this.m_Transport = null;
                        }
                        return rval;
                    }
                // Offline mode opens no transport and takes no mutex. The model fields come from
                // `m_opOfflineProjector` instead of the device.
                case OFFLINE_MODE.OM_OFFLINE:
                    this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTED;
                    // 子プロジェクタのモニタ設定情報取得
                    this.m_bytModelBase = this.m_opOfflineProjector.ModelBase;
                    this.m_bytModelID = this.m_opOfflineProjector.ModelID;
                    this.m_bytModelType = this.m_opOfflineProjector.ModelType;
                    this.m_bytModelYear = this.m_opOfflineProjector.ModelYear;
                    this.m_LastModelName = this.m_opOfflineProjector.LastModelName;
                    this.m_blnProjectorIDValidate = true;
                    // The result of `f_GetProfile` is ignored here and the ID is always marked
                    // valid. `_ReConnectProc` stores the lookup result instead.
                    this.m_Profiles.f_GetProfile(this.m_LastModelName, ref this.m_CurrentProfile);
                    // Maximum and current progress are both set to 128, so the offline connect
                    // shows as finished.
                    m_intMaxProgress = 128;
                    m_intValueProgress = 128;
                    return 0;
            }
        }

        /// <summary>
        /// 子プロジェクタとの接続を行います。
        /// </summary>
        /// <returns>PjControlのインスタンスを取得します。</returns>
        /// <param name="blProcessError">エラー発生時にエラーダイアログを表示するかどうか。</param>
        /// <param name="type">接続先デバイスの種類。</param>
        /// <param name="name">接続先デバイスの名称。</param>
        /// <param name="number">接続先デバイスのポート番号。</param>
        /// <param name="command">エラー発生時に実行したスレッドコマンド。</param>
        /// <remarks>このクラスを継承して、製品毎に動作を変更することができます。</remarks>
        protected virtual PjControl _Connect(
            [MarshalAs(UnmanagedType.U1)]bool blProcessError, 
            PelviNex.DeviceType type, 
            string name, 
            string number, 
            CThreadCommandBase command)
        {
            // `rval` stays null unless `PjManager.Connect` assigns it through the ref argument.
            PjControl rval = null;
            // 排他制御は個々で行うので、finalでリリースしない（切断では排他制御していない）
            PjManager.ERROR_CODE ret = this.m_PjManager.Connect(f_GetDestID(), type, name, number, true, ref rval);
            PjException.ErrorCode pjerrcode;
            // Which error code a failure is reported with depends only on the link type. LAN gets
            // a socket open error, other types get a no-device error.
            if (type == PelviNex.DeviceType.LAN_DEV)
            {
                // For example, if creating a LAN device fails, `MsgDeviceCreateFailedMessage` is
                // reported with the `OPENSOCKETEXCEPTION` code.
                pjerrcode = PjException.ErrorCode.OPENSOCKETEXCEPTION;
            }
            else
            {
                pjerrcode = PjException.ErrorCode.NODEVICE;
            }
            // Only these three manager codes are reported. Any other code returns whatever
            // transport the manager produced, without a message.
            switch (ret)
            {
                case PjManager.ERROR_CODE.EC_CREATEDEVICE:
                    if (blProcessError == true)
                    {
                        this.f_ProcessError(
                            this.m_Resources.GetString("MsgDeviceCreateFailedMessage"), new List<int>() { this.m_DataID }, command, (int)pjerrcode, 0);
                    }
                    break;
                case PjManager.ERROR_CODE.EC_DEVICECOUNT:
                    if (blProcessError == true)
                    {
                        this.f_ProcessError(
                            this.m_Resources.GetString("MsgDeviceCountOverMessage"), new List<int>() { this.m_DataID }, command, (int)pjerrcode, 0);
                    }
                    break;
                // Connection errors use the single-ID overload of `f_ProcessError`, while the two
                // device errors above use the list overload with a trailing 0.
                case PjManager.ERROR_CODE.EC_CONNECTERROR:
                    if (blProcessError == true)
                    {
                        this.f_ProcessError(
                            this.m_Resources.GetString("MsgDeviceConnectFailedMessage"), this.m_DataID, command, (int)pjerrcode);
                    }
                    break;
            }
            return rval;
        }

        /// <summary>
        /// 子プロジェクタとの接続を行います。
        /// </summary>
        /// <param name="blProcessError">エラー発生時にエラーダイアログを表示するかどうか。</param>
        /// <param name="command">エラー発生時に実行したスレッドコマンド。</param>
        protected int _ReConnectProc(
            [MarshalAs(UnmanagedType.U1)]bool blProcessError, 
            CThreadCommandBase command)
        {
            // 初期接続ができなかった場合とオフラインが混在する場合
            switch (this.m_intOfflineMode)
            {
                case OFFLINE_MODE.OM_ONLINE:
                default:
                    // With no transport, a fresh connection is built from the stored type, name
                    // and number. It always passes true for error reporting, whatever
                    // `blProcessError` holds.
                    if (this.m_Transport == null)
                    {
                        // 画像デバイスを追加している場合（プロファイル切り替えの前提だけど）
                        if (this.m_ConnectName != null && this.m_ConnectNumber != null)
                        {
                            this.f_SetMultiMonitorMutex();
                            this.m_Transport = this._Connect(
                                true, 
                                this.m_ConnectType,
                                this.m_ConnectName, 
                                this.m_ConnectNumber, 
                                command);
                            if (this.m_Transport != null)
                            {
                                this.m_Transport.OnProgress += new PjControl.ProgressEventHandler(this.f_ProgressUpdate);
                                this.m_Transport.OnSend += new PjControl.SendEventHandler(this.f_OnSendProc);
                                this.m_Transport.OnResponse += new PjControl.ResponseEventHandler(this.f_OnResponseProc);
                            }
                            else
                            {
                                this.f_ReleaseMultiMonitorMutex();
                                return -1;
                            }
                        }
                        else
                        {
                            // Without a stored name and number there is nothing to reconnect to,
                            // so -1 is returned without taking the mutex.
                            Debug.Print("■ Reconnect Error : This connection has never been connected.");
                            return -1;
                        }
                    }
                    else
                    {
                        // An existing transport is reconnected in place, so the event handlers
                        // attached earlier are not added a second time.
                        this.f_SetMultiMonitorMutex();
                        // 画像デバイスが追加済みの場合
                        this.m_Transport.Reconnect();
                    }

                    // This error check covers both the fresh connection and the in-place
                    // reconnect.
                    if (this.m_Transport.LastError.Code != PjException.ErrorCode.NOERROR)
                    {
                        // 転送エラー
                        this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTFAILED;
                        if (blProcessError == true)
                        {
                            PjException pe = this.m_Transport.LastError;
                            int errcode;
                            if (pe != null)
                            {
                                errcode = (int)pe.Code;
                            }
                            else
                            {
                                errcode = -402;
                            }
                            this.f_ProcessError(
                                this.f_CreateResultString(command, this.m_Transport.LastError),
                                this.m_DataID,
                                command,
                                errcode);
                        }
                        this.f_ReleaseMultiMonitorMutex();
                        // The transport error code is returned as an `int` after the mutex is
                        // released. The transport itself is kept for the next attempt.
                        return (int)this.m_Transport.LastError.Code;
                    }

                    this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTED;
                    this.m_Transport.SendInterval = 6000000L;

                    int rval;
                    // 子プロジェクタのモニタ設定情報取得
                    rval = this._GetMonitorSettingInfo(blProcessError, command);
                    if (rval == -5)
                    {
                        this.m_csConnectionStatus = CONNECTION_STATUS.CS_UNCONNECTION;
                        this.m_blnTransportError = true;
                        this.m_Transport.Disconnect();
                        this.f_ReleaseMultiMonitorMutex();
                        if (this.m_Transport != null)
                        {
                            this.m_Transport.Dispose();
                        }
                        this.m_Transport = null;
                    }
                    return rval;
                case OFFLINE_MODE.OM_OFFLINE:
                    this.m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTED;

                    // 子プロジェクタのモニタ設定情報取得
                    this.m_bytModelBase = this.m_opOfflineProjector.ModelBase;
                    this.m_bytModelID = this.m_opOfflineProjector.ModelID;
                    this.m_bytModelType = this.m_opOfflineProjector.ModelType;
                    this.m_bytModelYear = this.m_opOfflineProjector.ModelYear;
                    string st = this.m_opOfflineProjector.LastModelName;
                    this.m_LastModelName = st;
                    // Unlike `_ConnectProc`, the profile lookup result decides
                    // `m_blnProjectorIDValidate`.
                    this.m_blnProjectorIDValidate = this.m_Profiles.f_GetProfile(st, ref this.m_CurrentProfile);
                    m_intMaxProgress = 128;
                    m_intValueProgress = 128;
                    return 0;
                // A pending switch to online mode sets the mode to `OM_ONLINE` and then runs a
                // full `_ConnectProc`. That call needs `command` to be a `CThreadCommandConnect`,
                // or its cast throws.
                case OFFLINE_MODE.OM_ONLINE_CHANGING:
                    this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
                    return this._ConnectProc(true, command);
            }
        }
        #endregion

        #endregion
    }
}
