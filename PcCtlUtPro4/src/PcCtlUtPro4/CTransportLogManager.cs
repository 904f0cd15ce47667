/*
 * Writes communication frames to a text log on a background thread, so callers of AddLog return as
 * soon as the request is queued. ThreadEnqueue puts each command on a synchronized queue and
 * signals a ManualResetEvent. WorkThreadProc sleeps on that event, takes commands off in order and
 * hands each add-log command to _AddLogProc, which appends one line to LogPath\TransportLog.txt.
 * Outcomes go out through the ProcessCompleted and ProcessError events, raised on the worker
 * thread. Dispose calls ThreadAbort, which tries Thread.Abort and also queues an Abort command
 * that ends the worker loop.
 */
using System;
using System.Threading;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;

namespace PcCtlUtPro4
{
    public partial class CTransportLogManager : System.IDisposable
    {
        public const int LOG_ENCODING_NUM = 932; // SJIS
        public const string LOG_FILE_NAME = "TransportLog.txt";

        public enum ErrorCode
        {
            OUTOFMEMORY = -1
        }

        private System.Threading.Thread WorkThread;
        private System.Threading.ManualResetEvent threadWait;

        // ログ出力先フォルダPATH
        private string m_strLogPath;
        // ログ出力の有効/無効
        private bool m_blnEnable;

        // スレッド終了フラグ
        private bool m_blThreadAbort;

        // スレッド間通信キュー
        protected System.Collections.Queue threadQueue;
        /// <summary>
        /// Every enqueue and dequeue goes through this synchronized wrapper of threadQueue, because
        /// the calling thread and the worker use the queue at the same time.
        /// </summary>
        protected System.Collections.Queue threadQueueSync;

        public event ProcessCompletedDelegate ProcessCompleted;
        public delegate void ProcessCompletedDelegate(object result, CLogThreadCommandBase.ThreadCommand cmd);
        public event ProcessErrorDelegate ProcessError;
        public delegate void ProcessErrorDelegate(string result, CLogThreadCommandBase.ThreadCommand cmd);

        /// <summary>
        /// Copying the delegate into a local first means a handler removed by another thread
        /// between the null check and the call cannot turn the call into a null invocation.
        /// </summary>
        protected void raise_ProcessCompleted(object result, CLogThreadCommandBase.ThreadCommand cmd)
        {
            ProcessCompletedDelegate handler = this.ProcessCompleted;
            if (handler != null)
            {
                handler(result, cmd);
            }
        }

        protected void raise_ProcessError(string result, CLogThreadCommandBase.ThreadCommand cmd)
        {
            ProcessErrorDelegate handler = this.ProcessError;
            if (handler != null)
            {
                handler(result, cmd);
            }
        }

        /// <summary>
        /// The default log folder is the directory of the executing assembly, and logging starts
        /// enabled. The worker thread is started last, after the event and queues it uses exist.
        /// The CreateThread return code is not checked here.
        /// </summary>
        public CTransportLogManager()
        {
            //アプリケーションパス取得
            m_strLogPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            m_blnEnable = true;

            try
            {
                threadWait = new System.Threading.ManualResetEvent(false);
                threadQueue = new System.Collections.Queue();
                threadQueueSync = System.Collections.Queue.Synchronized(threadQueue);
            }
            catch (System.Exception e)
            {
                throw e;
            }

            //ログ書き込みスレッド作成
            CreateThread();
        }

        protected void ThreadEnqueue(CLogThreadCommandBase cmd)
        {
            try
            {
                //スレッドキューに処理要求を登録する
                threadQueueSync.Enqueue(cmd);
                //スレッド再開通達
                threadWait.Set();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The Reset comes after WaitOne and before the next Count check, so a command enqueued in
        /// between is still seen on the next pass. Exceptions from a single command are swallowed
        /// so that one bad entry does not stop the loop; examples are a LogTime that is not a
        /// DateTime or a Length past the end of Data. The loop ends on an Abort command, and the
        /// event is then closed.
        /// </summary>
        protected void WorkThreadProc(object stateInfo)
        {
            CLogThreadCommandBase thCmd;
            // スレッド動作ループ
            while (!m_blThreadAbort)
            {
                // ログ書き込み要求確認
                if (threadQueueSync.Count > 0)
                {
                    // ログを読込む
                    try
                    {
                        thCmd = (CLogThreadCommandBase)threadQueueSync.Dequeue();
                        // スレッド終了
                        if (thCmd.Command == CLogThreadCommandBase.ThreadCommand.Abort)
                        {
                            break;
                        }
                        else
                        {
                            // ログ書込み
                            AddLogProc(thCmd);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    // 処理要求が無ければスレッドを停止する
                    // スレッドの再開はThreadEnqueueで行っている
                    threadWait.WaitOne();
                    threadWait.Reset();
                }
            }
            threadWait.Close();
        }

        /// <summary>
        /// ProcessCompleted fires with a null result whenever _AddLogProc returns 0. That includes
        /// the case where logging is disabled and nothing was written.
        /// </summary>
        protected void AddLogProc(CLogThreadCommandBase command)
        {
            CLogThreadCommandAddLog wkCmd = (CLogThreadCommandAddLog)command;

            if ((_AddLogProc(true, command) >= 0))
            {
                //ログ書き込み終了
                if (this.ProcessCompleted != null)
                {
                    this.ProcessCompleted(null, command.Command);
                }
            }
        }

        /// <summary>
        /// 有効時、１フレームを１行(時刻, 相手, 方向, データ)で LogPath\LOG_FILE_NAME に追記する
        /// </summary>
        /// <returns>0:正常 負:書込み失敗</returns>
        protected int _AddLogProc(bool blnAppend, CLogThreadCommandBase command)
        {
            // Enable is read at write time on the worker thread, so entries queued while logging
            // was on are dropped if it has been switched off by the time they are written.
            CLogThreadCommandAddLog cmd = (CLogThreadCommandAddLog)command;
            if (!m_blnEnable)
            {
                return 0;
            }
            // The line holds the time, target, direction and bytes, separated by tabs. Direction 0
            // means Send and any other value means Receive. For example, Target "A", Direction 0,
            // Data {0x01, 0xAB} and Length 2 give the time, then A, Send and 01 AB. LogTime must
            // box a DateTime or this cast throws.
            StringBuilder line = new StringBuilder(((DateTime)cmd.LogTime).ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            line.Append('\t').Append(cmd.Target).Append('\t').Append(cmd.Direction == 0 ? "Send" : "Receive").Append('\t');
            // Only the first Length bytes are written, each as two upper-case hex digits with
            // single spaces between them. A Length of 0 leaves the data field empty. A Length
            // larger than Data throws here, outside the try below.
            for (int i = 0; i < cmd.Length; i++)
            {
                line.Append(i == 0 ? "" : " ").Append(cmd.Data[i].ToString("X2"));
            }
            try
            {
                // The folder is created if it is missing, so a LogPath pointing to a new folder
                // works. The file is opened, appended to and closed for each line, so it is not
                // held open between entries.
                Directory.CreateDirectory(m_strLogPath);
                using (StreamWriter sw = new StreamWriter(Path.Combine(m_strLogPath, LOG_FILE_NAME), blnAppend, Encoding.GetEncoding(LOG_ENCODING_NUM)))
                {
                    sw.WriteLine(line.ToString());
                }
            }
            catch (System.Exception e)
            {
                // Returning -1 makes AddLogProc skip ProcessCompleted, so a failed write is
                // reported only through ProcessError.
                this.raise_ProcessError(e.Message, command.Command);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Any exception from Thread.Abort is reported through ProcessError tagged with the Abort
        /// command. The Abort command is queued afterwards in either case, which ends the loop if
        /// the thread is still running.
        /// </summary>
        protected void ThreadAbort()
        {
            if ((this.WorkThread != null))
            {
                try
                {
                    this.WorkThread.Abort();
                }
                catch (System.Exception e)
                {
                    this.raise_ProcessError(e.Message, CLogThreadCommandBase.ThreadCommand.Abort);
                }
            }
            CommandAbort();
        }

        /// <summary>
        /// The background flag keeps this thread from holding the process open at exit. The method
        /// returns -1 only when creating or starting the thread throws OutOfMemoryException.
        /// </summary>
        protected int CreateThread()
        {
            //スレッド初期化
            m_blThreadAbort = false;
            try
            {
                WorkThread = new Thread(new ParameterizedThreadStart(this.WorkThreadProc));
                WorkThread.IsBackground = true;
                WorkThread.Start();
            }
            catch (System.OutOfMemoryException)
            {
                return (int)ErrorCode.OUTOFMEMORY;
            }

            return 0;
        }

        /// <summary>
        /// Builds the same add-log command as the public AddLog.
        /// </summary>
        protected void CommandAddLog(System.ValueType dtLogTime, byte[] aryData, int intLength, int intDirection, string strTarget)
        {
            CLogThreadCommandAddLog cmd = new CLogThreadCommandAddLog();
            cmd.LogTime = dtLogTime;
            cmd.Data = aryData;
            cmd.Length = intLength;
            cmd.Direction = intDirection;
            cmd.Target = strTarget;
            ThreadEnqueue(cmd);
        }

        protected void CommandAbort()
        {
            CLogThreadCommandAbort cmd = new CLogThreadCommandAbort();
            ThreadEnqueue(cmd);
        }

        #region "公開メソッド"
        /// <summary>
        /// Returns once the command is queued. The line is written later on the worker thread, and
        /// a failure there surfaces only through ProcessError.
        /// </summary>
        public void AddLog(System.ValueType dtLogTime, byte[] aryData, int intLength, int intDirection, string strTarget)
        {
            CLogThreadCommandAddLog cmd = new CLogThreadCommandAddLog();
            cmd.LogTime = dtLogTime;
            cmd.Data = aryData;
            cmd.Length = intLength;
            cmd.Direction = intDirection;
            cmd.Target = strTarget;
            ThreadEnqueue(cmd);
        }

        /// <summary>
        /// Read on each write, so a new value applies to lines written after the change, including
        /// ones already queued.
        /// </summary>
        public string LogPath
        {
            get
            {
                return m_strLogPath;
            }
            set
            {
                m_strLogPath = value;
            }
        }

        public bool Enable
        {
            // MarshalAs U1 affects only interop, where the bool is marshalled as a single byte.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return m_blnEnable;
            }

            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                m_blnEnable = value;
            }
        }
        #endregion


        #region "デストラクタ"
        /// <summary>
        /// Both branches call ThreadAbort, so the worker is stopped the same way whatever the
        /// argument.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool b)
        {
            if (b)
            {
                ThreadAbort();
            }
            else
            {
                ThreadAbort();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
