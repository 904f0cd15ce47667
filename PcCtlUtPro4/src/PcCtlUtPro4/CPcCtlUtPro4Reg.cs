/*
 * Keeps the application's per-user settings in memory and moves them to and from the current
 * user's registry hive. Read runs each section reader in a fixed order, and each reader uses the
 * typed ReadRegistry* helpers, falling back to the field's current value or a fixed default when a
 * value is missing. Write takes a bit mask of REG_SECT_* flags and calls only the matching section
 * writers, which go through the WriteRegistry* helpers. Booleans are stored as "True"/"False"
 * strings, and column state and no-operation days are stored as binary blobs. The caller must fill
 * the column list before Read, because stored column state is applied only to entries already in
 * the list.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace PcCtlUtPro4
{
    public partial class CPcCtlUtPro4Reg : IDisposable
    {
        /// <summary>
        /// These are key paths under HKEY_CURRENT_USER. Every ReadRegistry* and WriteRegistry*
        /// helper except ReadRegistryStringLocalMachine opens them relative to
        /// Registry.CurrentUser, and the write helpers create them when they are absent.
        /// </summary>
        public const string APPREG_KEY_OPTION               = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\Option";
        public const string APPREG_KEY_PATH                 = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\Path";
        public const string APPREG_KEY_POSITION             = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\View\\Position";
        public const string APPREG_KEY_VIEWOPTION           = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\View\\Option";
        public const string APPREG_KEY_VIEWPJLIST           = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\View\\DisplayList";
        public const string APPREG_KEY_MAIL                 = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\Mail";
        public const string APPREG_KEY_SCHEDULE             = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\Schedule";
        public const string APPREG_KEY_SCHEDULE_DATA        = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\Schedule\\ScheduleData ";
        public const string APPREG_KEY_OFFLINE_MODE         = "Software\\CALTETIX Monitor User Supportware\\PCConPD1\\OfflineMode";

        public const string APPREG_KEY_APPTATHS             = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths";

        public const string APPREG_NAME_PATHEXPORTCSV       = "ExportCSV";
        public const string APPREG_NAME_PATHEXPORTUSERLIST  = "ExportUserList";
        public const string APPREG_NAME_POSMAINX            = "MainX";
        public const string APPREG_NAME_POSMAINY            = "MainY";
        public const string APPREG_NAME_POSMAINW            = "MainWidth";
        public const string APPREG_NAME_POSMAINH            = "MainHeight";
        public const string APPREG_NAME_ERRORVISIBLE        = "ErrorVisible";
        public const string APPREG_NAME_SCHEDULEVISIBLE     = "ScheduleVisible";
        public const string APPREG_NAME_COLUMNWIDTH         = "MonitorListColumnWidth";
        public const string APPREG_NAME_COLUMNVISIBLE       = "MonitorListColumnVisible";
        public const string APPREG_NAME_COLUMNDISPLAYINDEX  = "MonitorListColumnDisplayIndex";
        public const string APPREG_NAME_SORTID              = "MonitorListSortID";
        public const string APPREG_NAME_SORTASSENDING       = "MonitorListSortAssending";

        /// <summary>
        /// Mail value names, all under APPREG_KEY_MAIL. Pass is stored as binary and Authority as a
        /// DWORD. Enabled is a "True"/"False" string, and the rest are plain strings.
        /// </summary>
        public const string APPREG_NAME_MAILRECIPIENT1      = "Recipient1";
        public const string APPREG_NAME_MAILRECIPIENT2      = "Recipient2";
        public const string APPREG_NAME_MAILRECIPIENT3      = "Recipient3";
        public const string APPREG_NAME_MAILCOMMENT         = "Comment";
        public const string APPREG_NAME_MAILENABLED         = "Enabled";
        public const string APPREG_NAME_MAILSMTPSERVER      = "SMTPServer";
        public const string APPREG_NAME_MAILPOP3SERVER      = "POP3Server";
		public const string APPREG_NAME_MAILUSER			= "User";
		public const string APPREG_NAME_MAILPASS            = "Pass";
        public const string APPREG_NAME_MAILSENDER          = "Sender";
        public const string APPREG_NAME_MAILAUTHORITY       = "Authority";
        /// <summary>
        /// These names sit under APPREG_KEY_OPTION. The exceptions are NoOperatingDate,
        /// ScheduleFilePath and AutoExecuteSchedule, which the schedule methods use under
        /// APPREG_KEY_SCHEDULE.
        /// </summary>
        public const string APPREG_NAME_OPTRESIDENT         = "Resident";
        public const string APPREG_NAME_OPTSAVELOG          = "SaveLog";
        public const string APPREG_NAME_OPTSAVELOGPATH      = "SaveLogPath";
        public const string APPREG_NAME_OPTAUTOUPDATE       = "AutoUpdate";
        public const string APPREG_NAME_OPTAUTOUPDATEINTERVAL = "AutoUpdateInterval";
        public const string APPREG_NAME_SCHEDULENOOPE       = "NoOperatingDate";
        public const string APPREG_NAME_OPTSAVESCHEDULELOG  = "SaveScheduleLog";
        public const string APPREG_NAME_OPTSAVESCHEDULELOGPATH = "SaveScheduleLogPath";
        public const string APPREG_NAME_SCHEDULE_FILEPATH   = "ScheduleFilePath";
        public const string APPREG_NAME_AUTOEXECUTESCHEDULE = "AutoExecuteSchedule";

        /// <summary>
        /// Menu and Offline sit under APPREG_KEY_OFFLINE_MODE. CommunicateGroupID is read and
        /// written under APPREG_KEY_OPTION with the other option flags.
        /// </summary>
        public const string APPREG_NAME_OFFLINEMENU         = "Menu";
        public const string APPREG_NAME_OFFLINEOFFLINE      = "Offline";
        public const string APPREG_NAME_COMMUNICATEGROUPID  = "CommunicateGroupID";

        /// <summary>
        /// Every helper returns RR_NOERROR (0) on success and RR_ERROR (1) on any failure. Callers
        /// compare against RR_NOERROR rather than relying on the numbers.
        /// </summary>
        public enum REG_RESULT
        {
            RR_ERROR    = 1,
            RR_NOERROR  = 0
        };

        // スケジュールの自動実行デフォルト値
        public const bool SCHEDULEAUTOEXECUTE_DEFAULT = false;

        /// <summary>
        /// These are bit flags for Write and may be ORed together. For example, REG_SECT_OPTION |
        /// REG_SECT_MAIL (0x21) writes the option and mail sections in one call. The three VIEW
        /// flags all select the same writer, and so do the two SCHEDULE flags.
        /// </summary>
        public const int REG_SECT_OPTION            = 0x00000001;
        public const int REG_SECT_PATH              = 0x00000002;
        public const int REG_SECT_VIEW_POSITION     = 0x00000004;
        public const int REG_SECT_VIEW_OPTION       = 0x00000008;
        public const int REG_SECT_VIEW_PJLIST       = 0x00000010;
        public const int REG_SECT_MAIL              = 0x00000020;
        public const int REG_SECT_SCHEDULE          = 0x00000040;
        public const int REG_SECT_SCHEDULE_DATA     = 0x00000080;
        public const int REG_SECT_OFFLINE_MODE      = 0x00000100;
        /// <summary>
        /// Write tests this flag by equality, not by a bit test. The auto-execute value is saved
        /// only when the mask is exactly 0x200.
        /// </summary>
        public const int REG_SECT_SCHEDULE_AUTO_EXECUTE = 0x00000200;
        /// <summary>
        /// -1 has every bit set, so every masked test in Write passes. Because the auto-execute
        /// test is an equality test, this mask does not save that flag.
        /// </summary>
        public const int REG_SECT_ALL               = -1;
        protected String m_strCSVExportPath;
        protected String m_strUserListExportPath;
        protected int m_intMainX;
        protected int m_intMainY;
        protected int m_intMainW;
        protected int m_intMainH;
        protected bool m_blnOfflineModeMenu;
        protected bool m_blnOfflineModeOffline;

        protected bool m_blnErrorVisible;
        protected bool m_blnScheduleVisible;
        protected CMailSetting m_MailSetting;
        /// <summary>
        /// Holds CListViewColumnStatus entries; the read and write loops cast each item to that
        /// type. ReadWndSettings only updates entries that are already present and never adds any.
        /// </summary>
        protected ArrayList m_arrPjListColumnStatus;
        protected int m_intPjListSortID;
        protected bool m_blnPjListSortAssending;
        /// <summary>
        /// This instance is updated in place by ReadOptionSettings. ReadMailSettings and
        /// ReadScheduleSettings, by contrast, replace m_MailSetting and m_nodNoOperatingDate with
        /// new objects.
        /// </summary>
        protected COptionSetting m_optOptionSetting;
        protected CNoOperatingDate m_nodNoOperatingDate;
        protected String m_ScheduleFilePath;

        // 自動スケジュール実行処理
        protected bool m_blnScheduleAutoExecute;

        /// <summary>
        /// Only ReadWndSettings sets these. Each is true when both coordinates (or both dimensions)
        /// were read, which tells the caller whether MainX/MainY or MainW/MainH hold stored values.
        /// No setter is exposed.
        /// </summary>
        protected bool m_blnReadPosMain;
        protected bool m_blnReadSizeMain;

        public String CSVExportPath
        {
            get { return m_strCSVExportPath; }
            set { m_strCSVExportPath = value; }
        }

        public String UserListExportPath
        {
            get { return m_strUserListExportPath; }
            set { m_strUserListExportPath = value; }
        }

        public int MainX
        {
            get { return m_intMainX; }
            set { m_intMainX = value; }
        }

        public int MainY
        {
            get { return m_intMainY; }
            set { m_intMainY = value; }
        }

        public int MainW
        {
            get { return m_intMainW; }
            set { m_intMainW = value; }
        }

        public int MainH
        {
            get { return m_intMainH; }
            set { m_intMainH = value; }
        }
        public bool OfflineModeMenu
        {
            get { return m_blnOfflineModeMenu; }
            set { m_blnOfflineModeMenu = value; }
        }

        public bool OfflineModeOffline
        {
            get { return m_blnOfflineModeOffline; }
            set { m_blnOfflineModeOffline = value; }
        }

        public bool ErrorVisible
        {
            get { return m_blnErrorVisible; }
            set { m_blnErrorVisible = value; }
        }

        public bool ScheduleVisible
        {
            get { return m_blnScheduleVisible; }
            set { m_blnScheduleVisible = value; }
        }

        public CMailSetting MailSetting
        {
            get { return m_MailSetting; }
            set { m_MailSetting = value; }
        }

        public ArrayList PjListColumnStatus
        {
            get { return m_arrPjListColumnStatus; }
            set { m_arrPjListColumnStatus = value; }
        }

        public int PjListSortID
        {
            get { return m_intPjListSortID; }
            set { m_intPjListSortID = value; }
        }

        public bool IsPjListSortAssending
        {
            get { return m_blnPjListSortAssending; }
            set { m_blnPjListSortAssending = value; }
        }

        public COptionSetting OptionSetting
        {
            get { return m_optOptionSetting; }
            set { m_optOptionSetting = value; }
        }

        public CNoOperatingDate NoOperatingDate
        {
            get { return m_nodNoOperatingDate; }
            set { m_nodNoOperatingDate = value; }
        }

        public bool ReadPosMain
        {
          get { return m_blnReadPosMain; }
        }

        public bool ReadSizeMain
        {
          get { return m_blnReadSizeMain; }
        }

        public String ScheduleFilePath
        {
            get { return m_ScheduleFilePath; }
            set { m_ScheduleFilePath = value; }
        }

        public bool ScheduleAutoExecute
        {
            get { return m_blnScheduleAutoExecute; }
            set { m_blnScheduleAutoExecute = value; }
        }

        /// <summary>
        /// Sets the defaults that survive a Read when the registry lacks a value: empty paths,
        /// offline modes off, an empty column list, and sort column 2 ascending. Window position,
        /// size and the visibility flags keep their field defaults until ReadWndSettings assigns
        /// them.
        /// </summary>
        public CPcCtlUtPro4Reg()
        {
            m_strCSVExportPath      = "";
            m_strUserListExportPath = "";
            m_blnOfflineModeMenu    = false;
            m_blnOfflineModeOffline = false;
            m_blnReadPosMain        = false;
            m_blnReadSizeMain       = false;

            m_optOptionSetting = new COptionSetting();
            m_arrPjListColumnStatus = new ArrayList();

            m_nodNoOperatingDate = new CNoOperatingDate();

            m_ScheduleFilePath = "";

            m_blnScheduleAutoExecute = false;

            // プロジェクタ情報一覧表示での列状態の初期化
            m_intPjListSortID = 2;
            m_blnPjListSortAssending = true;
        }

        /// <summary>
        /// Disposes the column list only when the list object implements IDisposable; otherwise it
        /// does nothing.
        /// </summary>
        private void it()
        {
            IDisposable id = m_arrPjListColumnStatus as IDisposable;
            if (id != null)
                id.Dispose();
	    }

        /// <summary>
        /// Performs the same release step as it(). Dispose(false) reaches the column list through
        /// this method.
        /// </summary>
        private void iu()
        {
            IDisposable id = m_arrPjListColumnStatus as IDisposable;
            if (id != null)
                id.Dispose();
	    }
        /// <summary>
        /// Both values come from the same key, so sharing strDst is sound. If the key opens, each
        /// read overwrites the buffer. If the key is missing, both reads fail while the buffer is
        /// still null. A failed read keeps the field's current value, and success is reported
        /// either way.
        /// </summary>
        protected REG_RESULT ReadPathSettings()
        {
            String strKeyPath= APPREG_KEY_PATH;
            String strDst   = null;

            if (ReadRegistryString(strKeyPath, APPREG_NAME_PATHEXPORTCSV, ref strDst) == REG_RESULT.RR_NOERROR)
                m_strCSVExportPath      = strDst;

            if (ReadRegistryString(strKeyPath, APPREG_NAME_PATHEXPORTUSERLIST, ref strDst) == REG_RESULT.RR_NOERROR)
                m_strUserListExportPath = strDst;

            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// 文字列値を読む。読めなければ空文字列。
        /// </summary>
        protected String f_ReadString(String strKey, String strName)
        {
            // The null start matters. ReadRegistryString assigns strDst only when the key opens,
            // so a missing key leaves it null and this returns "".
            String strDst = null;
            ReadRegistryString(strKey, strName, ref strDst);
            return (strDst != null) ? strDst : "";
        }

        /// <summary>
        /// メール設定の文字列値を読む。読めないか空なら null（送信スレッドが未設定として扱う）。
        /// </summary>
        protected String f_ReadMailString(String strName)
        {
            // The "" from f_ReadString is the marker here, so a stored empty string and an absent
            // value both come back as null.
            String strDst = f_ReadString(APPREG_KEY_MAIL, strName);
            return (strDst != "") ? strDst : null;
        }

        /// <summary>
        /// WriteWndSettings の逆。列状態は列数が一致する配列だけを反映する。
        /// </summary>
        protected REG_RESULT ReadWndSettings()
        {
            // Position and size are DWORDs under the Position key. A missing key or value makes
            // ReadRegistryInt fail without touching the target field.
            String strKeyPos        = APPREG_KEY_POSITION;
            String strKeyViewOption = APPREG_KEY_VIEWOPTION;
            String strKeyList       = APPREG_KEY_VIEWPJLIST;

            // メインウィンドウ位置
            m_blnReadPosMain = (ReadRegistryInt(strKeyPos, APPREG_NAME_POSMAINX, ref m_intMainX) == REG_RESULT.RR_NOERROR)
                             & (ReadRegistryInt(strKeyPos, APPREG_NAME_POSMAINY, ref m_intMainY) == REG_RESULT.RR_NOERROR);
            // The single & (not &&) makes both reads run, so MainW is still loaded when MainH is
            // missing. The flag is true only when both reads succeed.
            m_blnReadSizeMain = (ReadRegistryInt(strKeyPos, APPREG_NAME_POSMAINW, ref m_intMainW) == REG_RESULT.RR_NOERROR)
                              & (ReadRegistryInt(strKeyPos, APPREG_NAME_POSMAINH, ref m_intMainH) == REG_RESULT.RR_NOERROR);

            // メインウィンドウオプション
            ReadRegistryBoolean(strKeyViewOption, APPREG_NAME_ERRORVISIBLE,    out m_blnErrorVisible, true);
            ReadRegistryBoolean(strKeyViewOption, APPREG_NAME_SCHEDULEVISIBLE, out m_blnScheduleVisible, true);

            // プロジェクタ情報一覧表示での列状態
            int intCount = m_arrPjListColumnStatus.Count;
            // Column state is three parallel blobs, one entry per column in list order: Visible
            // and DisplayIndex take one byte each, and Width takes four. A blob whose length does
            // not match the current column count is ignored as a whole. For example, with 5
            // columns only a 5-byte visibility blob and a 20-byte width blob are applied. A
            // missing blob stays null and is skipped the same way.
            byte[] vbyt = null, wbyts = null, byDisplayIndex = null;
            ReadRegistryBin(strKeyList, APPREG_NAME_COLUMNVISIBLE,      ref vbyt);
            ReadRegistryBin(strKeyList, APPREG_NAME_COLUMNDISPLAYINDEX, ref byDisplayIndex);
            ReadRegistryBin(strKeyList, APPREG_NAME_COLUMNWIDTH,        ref wbyts);
            for (int Idx = 0; Idx < intCount; Idx++)
            {
                CListViewColumnStatus lcs = (CListViewColumnStatus)m_arrPjListColumnStatus[Idx];
                if (vbyt != null && vbyt.Length == intCount)
                    lcs.Visible = (vbyt[Idx] != 0x00);
                // intCount << 2 is intCount * 4. WriteWndSettings stores each width low byte first
                // at offset Idx*4, and BitConverter.ToInt32 reads that layout back on a
                // little-endian machine.
                if (wbyts != null && wbyts.Length == (intCount << 2))
                    lcs.Width = BitConverter.ToInt32(wbyts, Idx * 4);
                // DisplayIndex is one unsigned byte per column, so it comes back in the range
                // 0–255.
                if (byDisplayIndex != null && byDisplayIndex.Length == intCount)
                    lcs.DisplayIndex = byDisplayIndex[Idx];
            }
            // The sort ID and direction keep their constructor defaults (2, ascending) when
            // absent. ReadRegistryInt leaves its target untouched on failure, and the boolean read
            // falls back to the current value.
            ReadRegistryInt(strKeyList, APPREG_NAME_SORTID, ref m_intPjListSortID);
            ReadRegistryBoolean(strKeyList, APPREG_NAME_SORTASSENDING, out m_blnPjListSortAssending, m_blnPjListSortAssending);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// WriteMailSettings の逆。m_MailSetting を新しく作る。
        /// </summary>
        protected REG_RESULT ReadMailSettings()
        {
            String strKeyMail = APPREG_KEY_MAIL;
            bool blnEnable;
            int intAuthority = 0;

            // Building a fresh object drops any earlier recipients instead of appending to them.
            // Empty slots are skipped, so ToAddress holds only the filled slots in order; for
            // example, slots "a", "", "c" give two entries.
            m_MailSetting = new CMailSetting();
            foreach (String strName in new String[] { APPREG_NAME_MAILRECIPIENT1, APPREG_NAME_MAILRECIPIENT2, APPREG_NAME_MAILRECIPIENT3 })
            {
                String strAddress = f_ReadString(strKeyMail, strName);
                if (strAddress != "")
                    m_MailSetting.ToAddress.Add(strAddress);
            }
            // Comment stays "" when unset. The server, user and sender strings become null through
            // f_ReadMailString.
            m_MailSetting.Comment       = f_ReadString(strKeyMail, APPREG_NAME_MAILCOMMENT);
            // A missing or unreadable Enabled value leaves sending off.
            ReadRegistryBoolean(strKeyMail, APPREG_NAME_MAILENABLED, out blnEnable, false);
            m_MailSetting.IsSendEnable  = blnEnable;
            m_MailSetting.SMTPServer    = f_ReadMailString(APPREG_NAME_MAILSMTPSERVER);
            m_MailSetting.POP3Server    = f_ReadMailString(APPREG_NAME_MAILPOP3SERVER);
            m_MailSetting.UserName      = f_ReadMailString(APPREG_NAME_MAILUSER);
            byte[] bytPass = null;
            // If the value is a string rather than binary, the byte[] cast inside ReadRegistryBin
            // fails, the read reports an error, and the else branch reads it as text. A missing
            // value also lands in the else branch and yields null.
            if (ReadRegistryBin(strKeyMail, APPREG_NAME_MAILPASS, ref bytPass) == REG_RESULT.RR_NOERROR)
            {
                String strPass = "";
                // Decryption uses the current-user scope, matching WriteMailSettings. A blob made
                // from an empty password decrypts to "" and is then stored as null.
                try { strPass = Encoding.UTF8.GetString(ProtectedData.Unprotect(bytPass, null, DataProtectionScope.CurrentUser)); }
                catch (CryptographicException) { }  // encrypted under another user's key: read as unset
                m_MailSetting.Password = (strPass != "") ? strPass : null;
            }
            else
                m_MailSetting.Password  = f_ReadMailString(APPREG_NAME_MAILPASS);    // a password saved as plain text before
            m_MailSetting.SenderAddress = f_ReadMailString(APPREG_NAME_MAILSENDER);
            // intAuthority starts at 0 and keeps that value when the entry is absent or is not a
            // DWORD.
            ReadRegistryInt(strKeyMail, APPREG_NAME_MAILAUTHORITY, ref intAuthority);
            m_MailSetting.nAuthorityMethod = intAuthority;
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// WriteScheduleSettings の逆。自動実行フラグも読む。
        /// </summary>
        protected REG_RESULT ReadScheduleSettings()
        {
            String strKeySchedule = APPREG_KEY_SCHEDULE;
            byte[] byteNoOpeDate = null;

            // 実行無し日設定（1の日が実行無し）
            m_nodNoOperatingDate = new CNoOperatingDate();
            // Any blob length is accepted. Each byte equal to 0x01 adds its index, so the bytes 00
            // 01 00 01 mark indices 1 and 3. Other byte values are ignored, and a missing blob
            // leaves the new object empty.
            if (ReadRegistryBin(strKeySchedule, APPREG_NAME_SCHEDULENOOPE, ref byteNoOpeDate) == REG_RESULT.RR_NOERROR)
            {
                for (int intIndex = 0; intIndex < byteNoOpeDate.Length; intIndex++)
                {
                    if (byteNoOpeDate[intIndex] == 0x01)
                        m_nodNoOperatingDate.Add(intIndex);
                }
            }

            // スケジュールファイルのファイルパス
            m_ScheduleFilePath = f_ReadString(strKeySchedule, APPREG_NAME_SCHEDULE_FILEPATH);

            // This flag is read with the rest of the section, but WriteScheduleSettings does not
            // write it. It is saved only through Write with exactly
            // REG_SECT_SCHEDULE_AUTO_EXECUTE, or through WriteScheduleAutoExecute.
            ReadRegistryBoolean(strKeySchedule, APPREG_NAME_AUTOEXECUTESCHEDULE, out m_blnScheduleAutoExecute, SCHEDULEAUTOEXECUTE_DEFAULT);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// WriteOptionSettings の逆。読めない値は現在値のまま。
        /// </summary>
        protected REG_RESULT ReadOptionSettings()
        {
            String strKeyOption = APPREG_KEY_OPTION;
            COptionSetting opt = m_optOptionSetting;
            bool blnValue;
            // Seeding intValue with the current interval keeps that interval when the read fails,
            // because ReadRegistryInt leaves its target untouched on failure.
            int intValue = opt.AutoUpdateInterval;
            String strValue = null;

            // Each boolean read falls back to the field's current value, so a missing value is
            // written back unchanged.
            ReadRegistryBoolean(strKeyOption, APPREG_NAME_OPTRESIDENT, out blnValue, opt.Resident);
            opt.Resident = blnValue;
            ReadRegistryBoolean(strKeyOption, APPREG_NAME_OPTSAVELOG, out blnValue, opt.SaveTransportLog);
            opt.SaveTransportLog = blnValue;
            ReadRegistryBoolean(strKeyOption, APPREG_NAME_OPTAUTOUPDATE, out blnValue, opt.ProjectorInfoAutoUpdate);
            opt.ProjectorInfoAutoUpdate = blnValue;
            if (ReadRegistryString(strKeyOption, APPREG_NAME_OPTSAVELOGPATH, ref strValue) == REG_RESULT.RR_NOERROR)
                opt.TransportLogPath = strValue;
            ReadRegistryInt(strKeyOption, APPREG_NAME_OPTAUTOUPDATEINTERVAL, ref intValue);
            opt.AutoUpdateInterval = intValue;
            ReadRegistryBoolean(strKeyOption, APPREG_NAME_OPTSAVESCHEDULELOG, out blnValue, opt.SaveScheduleLog);
            opt.SaveScheduleLog = blnValue;
            // The reset to null keeps the second path read independent of the first.
            // ReadRegistryString does not clear its buffer when the key cannot be opened, and it
            // treats any non-null buffer as a successful read.
            strValue = null;
            if (ReadRegistryString(strKeyOption, APPREG_NAME_OPTSAVESCHEDULELOGPATH, ref strValue) == REG_RESULT.RR_NOERROR)
                opt.ScheduleLogPath = strValue;
            // Like the other flags, this is stored as a "True"/"False" string and defaults to the
            // current value.
            ReadRegistryBoolean(strKeyOption, APPREG_NAME_COMMUNICATEGROUPID, out blnValue, opt.CommunicateGroupID);
            opt.CommunicateGroupID = blnValue;
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Both offline flags fall back to false when the key or value is missing; their current
        /// values are not used as defaults.
        /// </summary>
        protected REG_RESULT ReadOfflineModeSettings()
        {
            String strKeyMode = APPREG_KEY_OFFLINE_MODE;
            ReadRegistryBoolean(strKeyMode, APPREG_NAME_OFFLINEMENU,    out m_blnOfflineModeMenu,    false);
            ReadRegistryBoolean(strKeyMode, APPREG_NAME_OFFLINEOFFLINE, out m_blnOfflineModeOffline, false);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Both paths are written as strings, and a null path is stored as "" by
        /// WriteRegistryString. The helper results are not checked, and success is always reported.
        /// </summary>
        protected REG_RESULT WritePathSettings()
        {
            String strKeyPath = APPREG_KEY_PATH;

            WriteRegistryString(strKeyPath, APPREG_NAME_PATHEXPORTCSV, m_strCSVExportPath);
            WriteRegistryString(strKeyPath, APPREG_NAME_PATHEXPORTUSERLIST, m_strUserListExportPath);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Position, view options and column state are written together. Any one of the three VIEW
        /// flags in Write therefore saves all of them.
        /// </summary>
        protected REG_RESULT WriteWndSettings()
        {
            String strKeyPos        = APPREG_KEY_POSITION;
            String strKeyViewOption = APPREG_KEY_VIEWOPTION;
            String strKeyList       = APPREG_KEY_VIEWPJLIST;

            // メインウィンドウ位置
            WriteRegistryInt(strKeyPos, APPREG_NAME_POSMAINX, m_intMainX);
            WriteRegistryInt(strKeyPos, APPREG_NAME_POSMAINY, m_intMainY);
            WriteRegistryInt(strKeyPos, APPREG_NAME_POSMAINW, m_intMainW);
            WriteRegistryInt(strKeyPos, APPREG_NAME_POSMAINH, m_intMainH);

            // メインウィンドウオプション
            WriteRegistryBoolean(strKeyViewOption, APPREG_NAME_ERRORVISIBLE,    m_blnErrorVisible);
            WriteRegistryBoolean(strKeyViewOption, APPREG_NAME_SCHEDULEVISIBLE, m_blnScheduleVisible);

            // プロジェクタ情報一覧表示での列状態
            byte[] vbyt  = new Byte[m_arrPjListColumnStatus.Count];
            // Widths take four bytes per column, split low byte first. A width of 300 (0x12C)
            // becomes 2C 01 00 00, the layout ReadWndSettings expects.
            byte[] wbyts = new Byte[m_arrPjListColumnStatus.Count << 2];
            int    Idx = 0;
            foreach(CListViewColumnStatus lcs in m_arrPjListColumnStatus)
            {
              int lcWidth = lcs.Width;

              vbyt[Idx] = (byte)((lcs.Visible) ? 0x01 : 0x00);

              wbyts[Idx*4+0] = (byte)(lcWidth >>  0);
              wbyts[Idx*4+1] = (byte)(lcWidth >>  8);
              wbyts[Idx*4+2] = (byte)(lcWidth >> 16);
              wbyts[Idx*4+3] = (byte)(lcWidth >> 24);

              Idx++;
            }
            // The cast to byte keeps only the low 8 bits of DisplayIndex, so only values 0–255 are
            // stored as given.
            byte[] byDisplayIndex = new byte[m_arrPjListColumnStatus.Count];
            int i = 0;
            foreach (CListViewColumnStatus lcs in m_arrPjListColumnStatus)
            {
                byDisplayIndex[i++] = (byte)lcs.DisplayIndex;
            }
            // Each blob's length equals the column count, or four times it for widths. Reading
            // back with the same number of columns therefore passes ReadWndSettings' length
            // checks.
            WriteRegistryBin(strKeyList, APPREG_NAME_COLUMNVISIBLE,      vbyt);
            WriteRegistryBin(strKeyList, APPREG_NAME_COLUMNDISPLAYINDEX, byDisplayIndex);
            WriteRegistryBin(strKeyList, APPREG_NAME_COLUMNWIDTH,        wbyts);
            WriteRegistryInt(strKeyList, APPREG_NAME_SORTID, m_intPjListSortID);
            WriteRegistryBoolean(strKeyList, APPREG_NAME_SORTASSENDING, m_blnPjListSortAssending);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Mirrors ReadMailSettings. Null strings are stored as "". A null password is encrypted as
        /// an empty string, which ReadMailSettings turns back into null.
        /// </summary>
        protected REG_RESULT WriteMailSettings()
        {
            String strKeyMail   = APPREG_KEY_MAIL;

            // Exactly three recipient slots are written. Slots past the end of the list get "", so
            // values from an earlier, longer list are overwritten, and entries past the third are
            // not stored.
            if (m_MailSetting.ToAddress.Count > 0)
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT1, (String)m_MailSetting.ToAddress[0]);
            else
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT1, "");

            if (m_MailSetting.ToAddress.Count > 1)
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT2, (String)m_MailSetting.ToAddress[1]);
            else
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT2, "");

            if (m_MailSetting.ToAddress.Count > 2)
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT3, (String)m_MailSetting.ToAddress[2]);
            else
                WriteRegistryString(strKeyMail, APPREG_NAME_MAILRECIPIENT3, "");

            WriteRegistryString(strKeyMail, APPREG_NAME_MAILCOMMENT,    m_MailSetting.Comment);
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_MAILENABLED,   m_MailSetting.IsSendEnable);
            WriteRegistryString(strKeyMail, APPREG_NAME_MAILSMTPSERVER, m_MailSetting.SMTPServer);
            WriteRegistryString(strKeyMail, APPREG_NAME_MAILPOP3SERVER, m_MailSetting.POP3Server);
            WriteRegistryString(strKeyMail, APPREG_NAME_MAILUSER,       m_MailSetting.UserName);
            // The password is kept encrypted for the current user (DPAPI), not as readable text.
            WriteRegistryBin(strKeyMail, APPREG_NAME_MAILPASS, ProtectedData.Protect(Encoding.UTF8.GetBytes(m_MailSetting.Password ?? ""), null, DataProtectionScope.CurrentUser));
            WriteRegistryString(strKeyMail, APPREG_NAME_MAILSENDER,     m_MailSetting.SenderAddress);
            // Authority is stored as a DWORD and is the only integer in the mail section.
            WriteRegistryInt(strKeyMail, APPREG_NAME_MAILAUTHORITY, m_MailSetting.nAuthorityMethod);
            return REG_RESULT.RR_NOERROR;
        }

        protected REG_RESULT WriteScheduleSettings()
        {
            String strKeyMail = APPREG_KEY_SCHEDULE;

            // 実行無し日設定
            String strSubKeyDate  = APPREG_NAME_SCHEDULENOOPE;

            byte[] byteNoOpeDate;
            DateTime LastDate = new DateTime(2050, 12, 31);
            DateTime BaseDate = new DateTime(2000, 1, 1);
            TimeSpan dValue = new TimeSpan(LastDate.Ticks - BaseDate.Ticks);
            // intDayCount covers the span between the two fixed dates, inclusive. The difference
            // is 18627 whole days, so the blob has 18628 bytes, indices 0 to 18627.
            int intDayCount = dValue.Days + 1;

            // A new byte array starts all zero, so only indices that IsNoOperatingDate reports
            // become 0x01. Indices outside the span are not stored at all.
            byteNoOpeDate = new byte[intDayCount];

            int intIndex = 0;
            while (intIndex < intDayCount)
            {
                if (m_nodNoOperatingDate.IsNoOperatingDate(intIndex))
                {
                    byteNoOpeDate[intIndex] = 0x01;
                }
                intIndex++;
            }
            // The whole blob is rewritten each time, so indices cleared in memory are also cleared
            // in the registry. The auto-execute flag under the same key is not written by this
            // method.
            WriteRegistryBin(strKeyMail, strSubKeyDate, byteNoOpeDate);

            // スケジュールファイルのファイルパス
            WriteRegistryString(strKeyMail, APPREG_NAME_SCHEDULE_FILEPATH, m_ScheduleFilePath);

            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Every option field is written. The two log paths go through WriteRegistryString, so a
        /// null path is stored as "".
        /// </summary>
        protected REG_RESULT WriteOptionSettings()
        {
            String strKeyMail = APPREG_KEY_OPTION;
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_OPTRESIDENT,     m_optOptionSetting.Resident);
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_OPTSAVELOG,      m_optOptionSetting.SaveTransportLog);
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_OPTAUTOUPDATE,   m_optOptionSetting.ProjectorInfoAutoUpdate);
            WriteRegistryString(strKeyMail,  APPREG_NAME_OPTSAVELOGPATH, m_optOptionSetting.TransportLogPath);
            WriteRegistryInt(strKeyMail,     APPREG_NAME_OPTAUTOUPDATEINTERVAL, m_optOptionSetting.AutoUpdateInterval);
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_OPTSAVESCHEDULELOG,    m_optOptionSetting.SaveScheduleLog);
            WriteRegistryString(strKeyMail,  APPREG_NAME_OPTSAVESCHEDULELOGPATH,   m_optOptionSetting.ScheduleLogPath);
            WriteRegistryBoolean(strKeyMail, APPREG_NAME_COMMUNICATEGROUPID,       m_optOptionSetting.CommunicateGroupID);
            return REG_RESULT.RR_NOERROR;
        }

        protected REG_RESULT WriteOfflineModeSettings()
        {
            String strKeyMode = APPREG_KEY_OFFLINE_MODE;
            WriteRegistryBoolean(strKeyMode, APPREG_NAME_OFFLINEMENU,      m_blnOfflineModeMenu);
            WriteRegistryBoolean(strKeyMode, APPREG_NAME_OFFLINEOFFLINE,   m_blnOfflineModeOffline);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Writes only the auto-execute flag under the schedule key. Write performs the same call
        /// inline when its mask equals REG_SECT_SCHEDULE_AUTO_EXECUTE.
        /// </summary>
        protected REG_RESULT WriteScheduleAutoExecute()
        {
            WriteRegistryBoolean(
                APPREG_KEY_SCHEDULE,
                APPREG_NAME_AUTOEXECUTESCHEDULE,
                m_blnScheduleAutoExecute);
            return REG_RESULT.RR_NOERROR;
        }

        /// <summary>
        /// Reads a "True"/"False" string, compared case-insensitively via ToUpper: "true" gives
        /// true, and any other non-empty text, such as "1", gives false. A missing key, missing
        /// value or empty string gives blnDefault with RR_NOERROR. A value of another type, such as
        /// a DWORD, fails the string cast and gives blnDefault with RR_ERROR.
        /// </summary>
        protected REG_RESULT ReadRegistryBoolean(String strKey, String strName, out bool blnDst, bool blnDefault)
        {
            RegistryKey rkeyReg = null;
            String strValue = null;
            blnDst          = false;
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    strValue = (String)rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                if (strValue != null && strValue != "")
                    blnDst = strValue.ToUpper() == "TRUE"; // boolean に int からの暗黙的変換はない！！！
                else
                    blnDst = blnDefault;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
                blnDst = blnDefault;
            }
            return regRet;
        }

        /// <summary>
        /// strDst is assigned only when the key opens. With a missing key, a null input gives
        /// RR_ERROR, while a non-null input is left as it was and reported as success. When the key
        /// opens, a missing value sets strDst to null and fails, and a non-string value fails the
        /// cast and leaves strDst unchanged.
        /// </summary>
        protected REG_RESULT ReadRegistryString(String strKey, String strName, ref String strDst)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    strDst = (String)rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                if (strDst == null)
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Same contract as ReadRegistryString, but for REG_MULTI_SZ values, which the registry
        /// returns as string[].
        /// </summary>
        protected REG_RESULT ReadRegistryStringArray(String strKey, String strName, ref String[] strDst)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    strDst = (String[])rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                if (strDst == null)
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Unlike the string readers, a missing key is reported as RR_ERROR by itself. A missing
        /// value makes the unboxing of null throw, and a non-DWORD value fails the cast. Both cases
        /// are caught as RR_ERROR with intDst unchanged, and callers rely on that to keep their
        /// defaults.
        /// </summary>
        protected REG_RESULT ReadRegistryInt(String strKey, String strName, ref int intDst)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    intDst = (int)rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Same contract as ReadRegistryString, but for REG_BINARY. A string value fails the byte[]
        /// cast and returns RR_ERROR, which ReadMailSettings uses to spot a password stored as
        /// text.
        /// </summary>
        protected REG_RESULT ReadRegistryBin(String strKey, String strName, ref byte[] aryBytDst)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    aryBytDst = (byte[])rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                if (aryBytDst == null)
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and creates any missing part of the path, so
        /// writes also succeed when the key does not yet exist. The value is the string "True" or
        /// "False", the form ReadRegistryBoolean parses.
        /// </summary>
        protected REG_RESULT WriteRegistryBoolean(String strKey, String strName, bool blnSrc)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;
            String strVal       = null;
            try
            {
                rkeyReg = Registry.CurrentUser.CreateSubKey(strKey);
                if (rkeyReg != null)
                {
                    if (blnSrc) strVal = "True";
                    else        strVal = "False";
                    rkeyReg.SetValue(strName, strVal, RegistryValueKind.String);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// A null string is stored as "". Readers built on f_ReadString then treat it as unset.
        /// </summary>
        protected REG_RESULT WriteRegistryString(String strKey, String strName, String strSrc)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.CreateSubKey(strKey);
                if (rkeyReg != null)
                {
                    rkeyReg.SetValue(strName, strSrc ?? "", RegistryValueKind.String);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Unlike WriteRegistryString, there is no null substitution. A null array makes SetValue
        /// throw, which is caught and reported as RR_ERROR.
        /// </summary>
        protected REG_RESULT WriteRegistryStringArray(String strKey, String strName, String[] strSrc)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.CreateSubKey(strKey);
                if (rkeyReg != null)
                {
                    rkeyReg.SetValue(strName, strSrc, RegistryValueKind.MultiString);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Stored as REG_DWORD, which GetValue returns as a boxed int that matches
        /// ReadRegistryInt's cast.
        /// </summary>
        protected REG_RESULT WriteRegistryInt(String strKey, String strName, int intSrc)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.CreateSubKey(strKey);
                if (rkeyReg != null)
                {
                    rkeyReg.SetValue(strName, intSrc, RegistryValueKind.DWord);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Stored as REG_BINARY, and ReadRegistryBin returns the bytes as byte[]. A null array
        /// makes SetValue throw and gives RR_ERROR.
        /// </summary>
        protected REG_RESULT WriteRegistryBin(String strKey, String strName, byte[] aryBytSrc)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;
            try
            {
                rkeyReg = Registry.CurrentUser.CreateSubKey(strKey);
                if (rkeyReg != null)
                {
                    rkeyReg.SetValue(strName, aryBytSrc, RegistryValueKind.Binary);
                    rkeyReg.Close();
                }
                else
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Each section reader overwrites regRet, so the result is that of the last reader. Every
        /// reader returns RR_NOERROR, so a missing value shows up only as a default, never as an
        /// error.
        /// </summary>
        public REG_RESULT Read()
        {
            REG_RESULT regRet;
            regRet = ReadPathSettings();
            regRet = ReadWndSettings();
            regRet = ReadMailSettings();
            regRet = ReadScheduleSettings();
            regRet = ReadOptionSettings();
            regRet = ReadOfflineModeSettings();
            return regRet;
        }

        /// <summary>
        /// Each matching section overwrites regRet, so the result comes from the last section
        /// written. RR_NOERROR is returned when no flag matches, for example with mode 0.
        /// </summary>
        public REG_RESULT Write(int mode)
        {
            REG_RESULT regRet = REG_RESULT.RR_NOERROR;

            if ( (mode & REG_SECT_OPTION) != 0 )
            {
                regRet = WriteOptionSettings();
            }

            if ((mode & REG_SECT_PATH) != 0)
            {
                regRet = WritePathSettings();
            }

            // Any of these flags writes position, options and column state together. For example,
            // REG_SECT_VIEW_POSITION alone also rewrites the column blobs.
            if (((mode & REG_SECT_VIEW_POSITION) != 0) ||       // メインウィンドウ位置
                ((mode & REG_SECT_VIEW_OPTION) != 0) ||         // メインウィンドウオプション
                ((mode & REG_SECT_VIEW_PJLIST) != 0))           // プロジェクタ情報一覧表示での列状態
            {
              regRet = WriteWndSettings();
            }

            if ((mode & REG_SECT_MAIL) != 0)
            {
                regRet = WriteMailSettings();
            }

            if (((mode & REG_SECT_SCHEDULE) != 0) ||
                ((mode & REG_SECT_SCHEDULE_DATA) != 0))
            {
                regRet = WriteScheduleSettings(); //どちらかのモードで実行すれば、全てのスケジュールを保存する
            }
            // This is an equality test: 0x200 alone writes the flag, while 0x240 or REG_SECT_ALL
            // skip it. The helper's result is ignored, and success is reported.
            if ( mode == REG_SECT_SCHEDULE_AUTO_EXECUTE )   // スケジュールファイルの自動実行
            {
                // レジストリに保存
                WriteRegistryBoolean(
                    APPREG_KEY_SCHEDULE,
                    APPREG_NAME_AUTOEXECUTESCHEDULE,
                    m_blnScheduleAutoExecute);
                regRet = REG_RESULT.RR_NOERROR;
            }
            if ((mode & REG_SECT_OFFLINE_MODE) != 0)
            {
                regRet = WriteOfflineModeSettings();
            }
            return regRet;
        }

        /// <summary>
        /// Same contract as ReadRegistryString, except that the key is opened read-only under
        /// HKEY_LOCAL_MACHINE instead of the current user's hive.
        /// </summary>
        public REG_RESULT ReadRegistryStringLocalMachine(String strKey, String strName, ref String strDst)
        {
            RegistryKey rkeyReg = null;
            REG_RESULT regRet   = REG_RESULT.RR_NOERROR;

            try
            {
                rkeyReg = Registry.LocalMachine.OpenSubKey(strKey, false);
                if (rkeyReg != null)
                {
                    strDst = (String)rkeyReg.GetValue(strName);
                    rkeyReg.Close();
                }
                if (strDst == null)
                    regRet = REG_RESULT.RR_ERROR;
            }
            catch (Exception)
            {
                regRet = REG_RESULT.RR_ERROR;
            }
            return regRet;
        }

        /// <summary>
        /// Both branches release the column list the same way, disposing it only when it implements
        /// IDisposable. The false branch does this through iu().
        /// </summary>
        protected virtual void Dispose(bool b)
        {
            if (b)
            {
                IDisposable id = m_arrPjListColumnStatus as IDisposable;
                if (id != null)
                    id.Dispose();
            }
            else
            {
                iu();
            }
		}

        /// <summary>
        /// Follows the standard dispose pattern: it releases through Dispose(true), then tells the
        /// garbage collector not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
	}
}
