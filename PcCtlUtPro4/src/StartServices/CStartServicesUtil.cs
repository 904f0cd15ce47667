/*
 * Lets the first process on a named IPC port host a remote object, and lets later processes pass
 * their arguments to it. CStartServiceUtil.Start tries StartServer; if that throws, for instance
 * because another process already holds the exclusive port name, it calls StartClient, which
 * invokes Start on the remote CStartService through a proxy. Each remote call lands in a new
 * CStartService, which forwards the arguments to the process-wide CStartServiceCtrl singleton. The
 * singleton raises StartServiceEvent either on the thread of a control registered with SetControl
 * or directly on the calling thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;


namespace StartServices
{
    /// <summary>
    /// サービス開始イベント引数
    /// </summary>
    public class CStartServiceEventArgs : EventArgs
    {
        string[] _args;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="args">引数</param>
        public CStartServiceEventArgs(string[] args)
        {
            // The arguments are copied, so later changes to the caller's array do not reach
            // handlers; a null array throws here. The Args getter hands out the stored array
            // itself.
            _args = (string[])args.Clone();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CStartServiceEventArgs()
        {
            _args = new string[0];

        }
        /// <summary>
        /// プロパティ
        /// </summary>
        public string[] Args
        {
            get { return _args; }
            set { _args = (string[])value.Clone(); }
        }
    }

    /// <summary>
    /// サービス開始管理共有クラス
    /// </summary>
    public class CStartServiceCtrl
    {
        private static CStartServiceCtrl m_sscStartServiceCtrl;
        Control                          m_ctrCtrl;

        private CStartServiceCtrl()
        {
        }

        /// <summary>
        /// インスタンス化
        /// </summary>
        /// <returns>インスタンス</returns>
        public static CStartServiceCtrl GetInstance()
        {
            // Double-checked creation: the unlocked null test skips the mutex once the instance
            // exists, and the second test inside the lock stops two threads from both creating
            // one. The mutex is named, so other processes using that name share the wait, though
            // each process keeps its own instance; WaitOne(-1) waits with no timeout.
            if (m_sscStartServiceCtrl == null)
            {
                Mutex m = new Mutex(false, "_StartServicesMutex");
                if (m.WaitOne(-1, false))
                {
                    try
                    {
                        if (m_sscStartServiceCtrl == null)
                        {
                            m_sscStartServiceCtrl = new CStartServiceCtrl();
                            
                        }
                    }
                    finally
                    {
                        m.ReleaseMutex();
                    }
                }
            }
            return m_sscStartServiceCtrl;


        }

        /// <summary>
        /// 表示コントロールの登録
        /// </summary>
        /// <param name="ctrl">表示コントロール</param>
        public void SetControl(Control ctrl)
        {
            // A registered control makes Send marshal events onto that control's thread; null
            // returns to raising them on the caller's thread.
            m_ctrCtrl = ctrl;
        }

        ///<summary>サービス開始イベント発生</summary>
        public event StartServiceHandler StartServiceEvent;


        /// サービス開始イベント通知
        internal void Send(string[] args)
        {
            if (m_ctrCtrl != null)
            {
                // Invoke is synchronous, so the remote Start call does not return until the
                // handlers on the control's thread finish, and the control's handle must exist for
                // Invoke to succeed.
                m_ctrCtrl.Invoke(new StartServiceHandler(StartServiceMethod), new object[] { this, new CStartServiceEventArgs(args) });
            }
            else
            {
                // Copying the delegate first stops an unsubscribe on another thread from nulling
                // it between the test and the call.
                StartServiceHandler rw_StartServiceEvent = StartServiceEvent;
                if (rw_StartServiceEvent != null)
                {
                    rw_StartServiceEvent(this, new CStartServiceEventArgs(args));
                }
            }
        }

        private void StartServiceMethod(object sender, CStartServiceEventArgs e)
        {
            StartServiceHandler rw_StartServiceEvent = StartServiceEvent;
            if (rw_StartServiceEvent != null)
            {
                rw_StartServiceEvent(sender, e);
            }
            
            
        }
    }

    /// <summary>
    /// リモートオブジェクトのクラス
    /// </summary>
    public class CStartService : MarshalByRefObject, IStartService
    {

        /// <summary>
        /// サービス開始処理呼出し
        /// </summary>
        /// <param name="args">引数</param>
        public virtual void Start(string[] args)
        {
            // The type is registered as SingleCall, so a new instance serves each call; shared
            // state lives only in the singleton.
            CStartServiceCtrl.GetInstance().Send(args);
        }

    }


    public class win32api
    {
        //プロセスが他のウィンドウを立ち上げること、フォレグラウンドにすることを許可
        public const int ASFW_ANY = -1;
        /// <summary>
        /// Passing ASFW_ANY as pid lets any process set the foreground window.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool AllowSetForegroundWindow(int pid);

        //プロセスIDからセッションID取得
        [DllImport("kernel32.dll")]
        public static extern unsafe bool ProcessIdToSessionId(int procId, int* sessionId);

    }



    /// <summary>
    /// サービス制御ユーティリティークラス
    /// </summary>
    public class CStartServiceUtil
    {
        string _portName;
        string _objectUri;
        string[] _args;
        Type _remoteClass;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="portName">ポート名称</param>
        /// <param name="objectUri">ObjectUri</param>
        public CStartServiceUtil(string portName, string objectUri)
        {

            Type t = typeof(CStartService);
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="portName">ポート名称</param>
        /// <param name="objectUri">ObjectUri</param>
        /// <param name="remoteClass">引数</param>
        public CStartServiceUtil(string portName, string objectUri, Type remoteClass)
        {
            // The port name and object URI must match between host and client, since StartClient
            // builds its URL from both.
            _portName = portName;
            _objectUri = objectUri;
            _args = new string[0];
            _remoteClass = remoteClass;
        }

        /// <summary>
        /// 引数プロパティ
        /// </summary>
        public string[] Args
        {
            // Both accessors clone, so the held array is never shared with callers.
            get { return (string[])_args.Clone(); }
            set { _args = (string[])value.Clone(); }
        }

        /// <summary>
        /// サービス開始要求
        /// </summary>
        /// <returns></returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Start()
        {
            bool blnSyutsuryoku;

            // Returns true only when this process became the host. On false a client attempt has
            // been made, and its failure, if any, reaches only the debug output. For example, a
            // first launch returns true, and a second launch with the same port name fails to
            // register, delivers Args to the first process and returns false.
            try
            {
                StartServer();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());

                try
                {
                    StartClient();
                }
                catch (Exception e2)
                {
                    Debug.WriteLine(e2.ToString());

                }
                blnSyutsuryoku = false;
                return blnSyutsuryoku;
            }
            return (true);
        }

        /// <summary>
        /// リモートオブジェクトのサーバー起動
        /// </summary>
        public void StartServer()
        {
            IpcServerChannel c;

            Hashtable props = new Hashtable();
            props["portName"] = _portName;
            // Exclusive use means a second server cannot open the same port name, which is what
            // sends Start into client mode.
            props["exclusiveAddressUse"] = true;
            // Only the current user's account may connect to the channel. Windows only: mono's
            // IPC channel is a unix socket without this property, and WindowsIdentity throws there.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                props["authorizedGroup"] = WindowsIdentity.GetCurrent().User.Translate(typeof(NTAccount)).ToString();

            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            // The Low filter level limits which types the binary formatter deserializes from
            // incoming calls.
            provider.TypeFilterLevel = TypeFilterLevel.Low;

            c = new IpcServerChannel(props, provider);


            // The channel is registered for the whole application domain before the service type
            // is published on it.
            ChannelServices.RegisterChannel(c, false);

            RemotingConfiguration.RegisterWellKnownServiceType(
                    _remoteClass,
                    _objectUri,
                    WellKnownObjectMode.SingleCall);


            Debug.WriteLine("Server START");
        }

        /// <summary>
        /// リモートオブジェクトのクライアント開始
        /// </summary>
        public void StartClient()
        {
            Object obj;
            IStartService o_startService;
            string strurl = "ipc://" + _portName + "/" + _objectUri;

            // GetObject only builds a proxy; nothing is contacted until Start is called, so a
            // missing server surfaces as an exception from that call.
            obj = Activator.GetObject(_remoteClass, strurl);
            o_startService = (IStartService)(obj);
            o_startService.Start(_args);

            Debug.WriteLine("Client START");
        }
    }
}
