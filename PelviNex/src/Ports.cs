/*
 * Wraps a serial connection behind a small port abstraction that reports failures as numeric codes
 * and as events. PortBase holds the shared state (connected, blocking and wrote flags, a locked
 * send queue and its pending count) and raises send, response, connect, error and progress events.
 * PortCom implements it over System.IO.Ports.SerialPort. Send copies each frame into the queue and
 * then drains it, on the calling thread when blocking or on a new thread otherwise, while Receive
 * reads only bytes that have already arrived. Open must succeed before Send or Receive does
 * anything, and Close cancels pending sends before releasing the port.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.IO.Ports;


namespace PelviNex
{
	/// <summary>
	/// Carries an ErrorCode, a second integer code and the local time at which the exception object
	/// was built. Constructors that take a code store it with DateTime.Now; the three that take no
	/// code leave Code at its default, which is NOERROR because that member is 0, and leave
	/// ErrorDateTime null.
	/// </summary>
	public class PjException : System.Exception
	{
        private PjException.ErrorCode m_Code;
        private int m_ExCode;
        /// <summary>
        /// Holds a boxed DateTime, so readers must cast it back to DateTime and allow for null.
        /// </summary>
        private System.ValueType m_ErrorDateTime;
		public PjException(PjException.ErrorCode code, int excode)
		{
			m_Code = code;
			m_ExCode = excode;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		/// <summary>
		/// The inner exception is kept by the base class, so callers can reach the underlying
		/// SerialPort or thread failure through InnerException.
		/// </summary>
		public PjException(PjException.ErrorCode code, int excode, string message, System.Exception inner)
				: base(message, inner)
		{
			m_Code = code;
			m_ExCode = excode;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		public PjException(PjException.ErrorCode code, int excode, string message)
				: base(message)
		{
			m_Code = code;
			m_ExCode = excode;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		/// <summary>
		/// The code-only forms set ExCode to 0 explicitly.
		/// </summary>
		public PjException(PjException.ErrorCode code)
		{
			m_Code = code;
			m_ExCode = 0;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		public PjException(PjException.ErrorCode code, string message, System.Exception inner)
				: base(message, inner)
		{
			m_Code = code;
			m_ExCode = 0;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		public PjException(PjException.ErrorCode code, string message)
				: base(message)
		{
			m_Code = code;
			m_ExCode = 0;
			System.DateTime tmp_ErrorDateTime = System.DateTime.Now;
			m_ErrorDateTime = tmp_ErrorDateTime;
		}
		public PjException(System.String message, System.Exception inner)
				: base(message, inner)
		{
		}
		public PjException(System.String message)
				: base(message)
		{
		}
		public PjException()
		{
		}
        public ErrorCode Code
        {
            get { return m_Code; }
        }
        public int ExCode
        {
            get { return m_ExCode; }
        }
        public System.ValueType ErrorDateTime
        {
            get { return m_ErrorDateTime; }
        }
		/// <summary>
		/// Failures are negative and success is 0, and PortCom casts these members straight to int
		/// return values, so the numbers themselves are what callers compare against. Related codes
		/// share a range: -1xx, -3xx, -4xx and -5xx.
		/// </summary>
		public enum ErrorCode
		{
			PDNOTSUPPORTEDCMD         = -504, // パワーデバイスがサポートしていないコマンド
			PDRESULTNOTSUPPORTED      = -503, // パワーデバイスがサポートしていないNakResult
			PDNULLMSG                 = -502, // パワーデバイスが応答しない
			PDRESULTERROR             = -501, // パワーデバイスがNakResultを返した
			RECEIVEDCMDERROR          = -402, // 受信したコマンドが不正
			CMDSUMERROR               = -401, // コマンドのサム値が不一致
			PORTERROR                 = -313, // デバイスの読み込み/書き込みに失敗
			PORTNOTEXITST             = -312, // デバイスが見つからない
			PORTUSED                  = -311, // 他のアプリケーションが使用中
			RXSOCKETRESET             = -305, // 読み出し中に接続が切断された
			TXSOCKETRESET             = -304, // 書き込み中に接続が切断された
			RXSOCKETEXCEPTION         = -303, // 読み出し中に通信エラーが発生
			TXSOCKETEXCEPTION         = -302, // 書き込み中に通信エラーが発生
			OPENSOCKETEXCEPTION       = -301, // 接続中に通信エラーが発生
			NAK_EXTRAERROR            = -190,
			NAK_RESERVED7XX           = -189,
			NAK_RESERVED6XX           = -179,
			NAK_RESERVED5XX           = -169,
			NAK_RESERVED508           = -168,
			NAK_RESERVED507           = -167,
			NAK_RESERVED506           = -166,
			NAK_ALLBLOCKSRECEIVED     = -165,
			NAK_INVALIDBLOCKNUMPCV    = -164,
			NAK_PCVIEWERNOTPREPARED   = -163,
			NAK_BLOCKSIZEERROR        = -162,
			NAK_OUTOFPICFILESIZE      = -161,
			NAK_PJNOTPREPARED         = -160,
			NAK_RESERVED4XX           = -159,
			NAK_RESERVED408           = -158,
			NAK_RESERVED407           = -157,
			NAK_RESERVED406           = -156,
			NAK_RESERVED405           = -155,
			NAK_RESERVED404           = -154,
			NAK_INVALIDBLOCKNUM       = -153,
			NAK_OUTOFBLOCKS           = -152,
			NAK_STORERUNNING          = -151,
			NAK_NOTSTARTED            = -150,
			NAK_RESERVED3XX           = -149,
			NAK_RESERVED308           = -148,
			NAK_RESERVED307           = -147,
			NAK_RESERVED306           = -146,
			NAK_RESERVED305           = -145,
			NAK_RESERVED304           = -144,
			NAK_RESERVED303           = -143,
			NAK_ADJUSTMENTERROR       = -142,
			NAK_INVALIDGAINNUM        = -141,
			NAK_GROUPNUMERROR         = -140,
			NAK_RESERVED2XX           = -139,
			NAK_RESERVED212           = -138,
			NAK_RESERVED211           = -137,
			NAK_RESERVED210           = -136,
			NAK_LOGOAUTHORITYERROR    = -135,
			NAK_RUNNINGERROR          = -134,
			NAK_POWEROFFPROHIBITED    = -133,
			NAK_INENTRYLIST           = -132,
			NAK_INSWITCHERMODE        = -131,
			NAK_MEMCONTROLERROR       = -130,
			NAK_PCCARDNOTFOUND        = -129,
			NAK_INTESTPATTERNMODE     = -128,
			NAK_NOSIGNAL              = -127,
			NAK_NOTVIEWERMODE         = -126,
			NAK_INLINKMODE            = -125,
			NAK_INFORCEDOSDMUTE       = -124,
			NAK_INSTANDBY             = -123,
			NAK_INMEMCONTROL          = -122,
			NAK_INEXTERNALCONTROL     = -121,
			NAK_MEMALLOCFAILED        = -120,
			NAK_RESERVED1XX           = -119,
			NAK_RESERVED108           = -118,
			NAK_RESERVED107           = -117,
			NAK_RESERVED106           = -116,
			NAK_RESERVED105           = -115,
			NAK_RESERVED104           = -114,
			NAK_RESERVED103           = -113,
			NAK_INVALIDLANGUAGE       = -112,
			NAK_INVALIDTERMINAL       = -111,
			NAK_INVALIDVALUE          = -110,
			NAK_RESERVED0XX           = -109,
			NAK_RESERVED008           = -108,
			NAK_RESERVED007           = -107,
			NAK_RESERVED006           = -106,
			NAK_RESERVED005           = -105,
			NAK_RESERVED004           = -104,
			NAK_VIEWERNOTSUPPORTED    = -103,
			NAK_SWITCHERUNUSED        = -102,
			NAK_NOTSUPPORTEDCMD       = -101,
			NAK_UNKNOWNCMD            = -100,
			ANY                       =  -99,
			SETPJNAMEERRORLENGTH      =  -41,
			SETPJNAMEERROR            =  -40,
			CREATETXTHREADFAILED      =  -32,
			CREATEOPENTHREADFAILED    =  -31,
			OUTOFMEMORY               =  -30,
			RXTIMEOUT                 =  -21,
			TXTIMEOUT                 =  -20,
			USERCANCELED              =  -10,
			NODEVICE                  =   -5,
			ALREADYOPENED             =   -4,
			ARGSTRINGERROR            =   -3,
			ARGOUTOFRANGE             =   -2,
			ARGNULLPTR                =   -1,
			NOERROR                   =    0
		}
	}
	/// <summary>
	/// Base for concrete ports: its Open, Close, Send and Receive only return 0 and Cancel does
	/// nothing, so a subclass must override them to reach any device.
	/// </summary>
	internal class PortBase : System.IDisposable
	{
		#region Delegates and Events

		public delegate void SendEventHandler(byte[] cmd, int size);
		public event SendEventHandler OnSend;
		public delegate void ResponseEventHandler(byte[] cmd, int size);
		public event ResponseEventHandler OnResponse;
		public delegate void ConnectedEventHandler();
		public event ConnectedEventHandler OnConnected;
		public delegate void ErrorEventHandler(PjException e);
		public event ErrorEventHandler OnError;
		public delegate void ProgressEventHandler(int value,int max);
		public event ProgressEventHandler OnProgress;

		/// <summary>
		/// The handler is copied to a local before the null test, so an unsubscribe on another
		/// thread between the test and the call cannot make the call throw.
		/// </summary>
		protected void RaiseOnSend(byte[] cmd, int size)
		{
			SendEventHandler handler = OnSend;
			if (handler != null)
				handler(cmd, size);
		}
		protected void RaiseOnResponse(byte[] cmd, int size)
		{
			ResponseEventHandler handler = OnResponse;
			if (handler != null)
				handler(cmd, size);
		}
		protected void RaiseOnConnected()
		{
			ConnectedEventHandler handler = OnConnected;
			if (handler != null)
				handler();
		}
		protected void RaiseOnError(PjException e)
		{
			ErrorEventHandler handler = OnError;
			if (handler != null)
				handler(e);
		}
		protected void RaiseOnProgress(int value, int max)
		{
			ProgressEventHandler handler = OnProgress;
			if (handler != null)
				handler(value, max);
		}

		#endregion

		#region Protected members

		/// <summary>
		/// Subclasses store the most recent failure here, but not every failing path in PortCom
		/// updates it.
		/// </summary>
		protected PjException m_LastError;
	    protected bool blocking;
	    protected bool connected;
	    protected bool wrote;
	    /// <summary>
	    /// Counts frames accepted by Send and not yet written; it is guarded by lock(this), which
	    /// is a separate lock from the queue's SyncRoot.
	    /// </summary>
	    protected int m_SendQueueCount;
	    protected Queue sendQueue;

		#endregion

		/// <summary>
		/// A new port starts blocking, unconnected and with nothing written.
		/// </summary>
		public PortBase()
		{
	        blocking = true;
	        connected = false;
	        wrote = false;
	        // Callers queue frames while a send thread takes them, so each call on the queue is locked.
	        sendQueue = Queue.Synchronized(new Queue());
		}
		/// <summary>
		/// Empty finalizer; Dispose() suppresses it once the port has been disposed.
		/// </summary>
		~PortBase()
		{
		}

	    public virtual int Open(string name,string number)
	    {
	        // The two-argument form always opens non-blocking and returns what the
	        // three-argument form returns.
	        return Open(name, number,false);
	    }
	    /// <summary>
	    /// The base version opens nothing and reports 0.
	    /// </summary>
	    public virtual int Open(string name,string number,[MarshalAs(UnmanagedType.U1)] bool blocking)
	    {
	        return 0;
	    }
	    public virtual int Close()
	    {
	        return 0;
	    }
	    public virtual int Send(byte[] data,int size)
	    {
	        return 0;
	    }
	    public virtual int Receive(byte[] data,int size)
	    {
	        return 0;
	    }
	    public virtual void Cancel()
	    {
	    }

		#region member accessor

	    public bool IsBlocking
		{
			[return: MarshalAs(UnmanagedType.U1)]
            get	{return blocking;}
		}
	    public bool IsConnected
	    {
			[return: MarshalAs(UnmanagedType.U1)]
            get	{return connected;}
		}
	    public bool IsWrote
	    {
			[return: MarshalAs(UnmanagedType.U1)]
            get	{return wrote;}
		}
	    public PjException LastError {get{return m_LastError;}}
	    public int SendQueueCount {get{return m_SendQueueCount;}}

		#endregion

	    /// <summary>
	    /// The base version releases nothing; PortCom overrides it to dispose its SerialPort.
	    /// </summary>
	    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	    {
	    }

	    public void Dispose()
	    {
	        Dispose(true);
	        GC.SuppressFinalize(this);
	    }

	}
	/// <summary>
	/// One queued frame: only the first size bytes of data are written, and the buffer may be
	/// longer than that.
	/// </summary>
	internal class SendQueueItem
	{
		public byte [] data;
		public int size;
	    public SendQueueItem()
	    {
	        this.size = 0;
	    }
	}

	/// <summary>
	/// Chooses a port type by number, 0 for PortCom and 1 for PortTcp, and reports 1 for success
	/// and 0 for failure, the opposite sense of the PortBase methods, where 0 means success. Any
	/// other device number leaves the port unchanged and still reports 1.
	/// </summary>
	internal class EndPointItem
	{
		private PortBase port;

	    public EndPointItem()
	    {
	    }

	    public int Open(int device,string name, string numStr, int blocking)
	    {
	        try
	        {
	            if (device == 0)
	                port = new PortCom();
	            else if (device == 1)
	                port = new PortTcp();
	        }
	        catch (Exception)
	        {
	            return 0;
	        }
	        return 1;       // SUCCESS
	    }

	    /// <summary>
	    /// Disposes and forgets the port, so a second call finds null and also reports 1.
	    /// </summary>
	    public int Close()
	    {
	        try
	        {
	            if (port != null)
	            {
	                PortBase p = port;
	                p.Dispose();
	                port = null;
	            }
	        }
	        catch (Exception)
	        {
	            return 0;
	        }
	        return 1;       // SUCCESS
	    }

	    public int Send(ValueType buf, int bufSize)
	    {
	        return 0;
	    }

	    public int Receive(ValueType buf, int bufSize)
	    {
	        return 0;
	    }
	}

	/// <summary>
	/// Fixed-size table of endpoint slots.
	/// </summary>
	internal class EndPoint
	{
		private int count;
		private EndPointItem[] endPointArray;
	    public EndPoint()
	    {
	        // Only the array is allocated; every slot stays null until assigned.
	        endPointArray = new EndPointItem[2256];
	    }

	    public int Append()
	    {
	        return 0;
	    }
	    public int Delete()
	    {
	        return 0;
	    }
	    public int Open()
	    {
	        return 0;
	    }
	    public int Close()
	    {
	        return 0;
	    }
	    public int Send()
	    {
	        return 0;
	    }
	    public int Receive()
	    {
	        return 0;
	    }
	    #region member accessor
	    public int Count {get{return count;}}
	    #endregion
	}
}

namespace PelviNex
{
	/// <summary>
	/// Serial implementation of PortBase. The line settings are read only when Open builds the
	/// SerialPort, so changes made through the setters apply from the next Open.
	/// </summary>
	internal class PortCom : PortBase
	{
		#region Private members

		private string com;
		private int bps;
		private Parity parity;
		private int dataBit ;
		private StopBits stopBit ;
		private Handshake flowControl ;
		private int readBufferSize ;
		private int writeBufferSize ;

		private SerialPort serialPort;

		private Thread sendThread;

		#endregion

	    /// <summary>
	    /// Defaults: 38400 bit/s, no parity, 8 data bits, one stop bit, no handshake and 32768-byte
	    /// driver buffers. LastError starts as NOERROR. If building that first exception throws,
	    /// bReturn stays false and the finally block disposes the base before the exception leaves
	    /// the constructor.
	    /// </summary>
	    public PortCom()
	    {
	        bps = 38400;
	        parity = Parity.None;
	        dataBit = 8;
	        stopBit = StopBits.One;
	        flowControl = Handshake.None;
	        readBufferSize = 32768;
	        writeBufferSize = 32768;
	        bool bReturn = false;
	        try
	        {
	            m_LastError = new PjException(PjException.ErrorCode.NOERROR);
	            bReturn = true;
	        }
	        finally
	        {
	            if (bReturn == false)
	            {
	                base.Dispose(true);
	            }
	        }
	    }

	    /// <summary>
	    /// name is the port name and number a decimal bit rate. An empty number keeps the previous
	    /// rate: "9600" sets 9600, "abc" returns ARGSTRINGERROR (-3), and "99999999999" returns
	    /// ARGOUTOFRANGE (-2). Success returns 0 after reporting progress 128 of 128 and raising
	    /// OnConnected.
	    /// </summary>
	    public override int Open(
	        string name,
	        string number,
	        [MarshalAs(UnmanagedType.U1)] bool blocking
	        )
	    {
	        RaiseOnProgress(0, 128);

	        // A second Open on a connected port returns ALREADYOPENED (-4) and records it in
	        // LastError.
	        if (connected)
	        {
	            Debug.WriteLine("既に接続されているデバイスをオープンしようとしました。");
	            PjException e = new PjException(PjException.ErrorCode.ALREADYOPENED, "既に接続されているデバイスをオープンしようとしました。");
	            m_LastError = e;
	            return (int)e.Code;
	        }

	        try
	        {
	            // A null name makes String.Copy throw, and a null number passes the empty-string
	            // test and makes int.Parse throw, so either one returns ARGNULLPTR (-1).
	            com = String.Copy(name);
	            if (number != "")
	                bps = int.Parse(number);
	            this.blocking = blocking;
	        }
	        catch (System.ArgumentNullException)
	        {
	            // LastError is not updated on these paths.
	            return (int)PjException.ErrorCode.ARGNULLPTR;
	        }
	        catch (System.FormatException)
	        {
	            return (int)PjException.ErrorCode.ARGSTRINGERROR;
	        }
	        catch (System.OverflowException)
	        {
	            return (int)PjException.ErrorCode.ARGOUTOFRANGE;
	        }
	        this.blocking = blocking;
	        try
	        {
	            // ArgumentOutOfRangeException is caught before ArgumentException because it
	            // derives from it; in the other order the compiler rejects the more specific
	            // catch. Each failure path sets serialPort back to null, so Close and Send then
	            // report NODEVICE.
	            serialPort = new SerialPort(com,
	                bps,
	                parity,
	                dataBit,
	                stopBit);
	            serialPort.Handshake = flowControl;
	            // Zero turns off SerialPort's replacement of bytes that arrive with parity errors,
	            // so received data is passed on unchanged.
	            serialPort.ParityReplace = 0;
	            serialPort.ReadBufferSize = readBufferSize;
	            serialPort.WriteBufferSize = writeBufferSize;
	            // With infinite timeouts, Write waits until the driver takes every byte. Receive
	            // avoids a waiting Read by checking BytesToRead first.
	            serialPort.ReadTimeout = System.IO.Ports.SerialPort.InfiniteTimeout;
	            serialPort.WriteTimeout = System.IO.Ports.SerialPort.InfiniteTimeout;
	            serialPort.Open();
	            connected = true;
	        }
	        catch (OutOfMemoryException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.OUTOFMEMORY;
	        }
	        catch (InvalidOperationException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.OUTOFMEMORY;
	        }
	        catch (ArgumentOutOfRangeException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.OUTOFMEMORY;
	        }
	        catch (ArgumentException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.OUTOFMEMORY;
	        }
	        catch (System.IO.IOException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.PORTERROR;
	        }
	        catch (UnauthorizedAccessException)
	        {
	            serialPort = null;
	            return (int)PjException.ErrorCode.PORTERROR;
	        }
	        catch (Exception ex)
	        {
	            serialPort = null;
	            throw ex;
	        }
	        RaiseOnProgress(128, 128);
	        RaiseOnConnected();
	        return 0;
	    }

	    /// <summary>
	    /// Returns NODEVICE (-5) if no port is open. Otherwise it returns 1, not the 0 that Open
	    /// returns on success. Cancel runs first so no send thread writes while the port is closed,
	    /// and then the flags are reset and LastError goes back to NOERROR.
	    /// </summary>
	    public override int Close()
	    {
	        if (serialPort == null)
	        {
	            Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
	            return (int)PjException.ErrorCode.NODEVICE;	// ERROR_NODEVICE
	        }

	        Cancel();

	        RaiseOnProgress(96, 128);

	        serialPort.Close();
	        IDisposable p = serialPort;
	        if (p != null)
	        {
	            p.Dispose();
	        }
	        serialPort = null;
	        connected = false;
	        wrote = false;

	        m_LastError = new PjException(PjException.ErrorCode.NOERROR);
	        RaiseOnProgress(128, 128);

	        return 1;	// OK;
	    }

	    /// <summary>
	    /// Queues one frame and writes it. The bytes are copied into a new buffer the same length
	    /// as data, so the caller may reuse data as soon as Send returns. A null data or a size
	    /// larger than data.Length makes the copy throw, and nothing here catches that.
	    /// </summary>
	    public override int Send(byte[] data, int size)
	    {
	        RaiseOnProgress(0, 128);

	        if (serialPort == null)
	        {
	            Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
	            PjException e = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。");
	            m_LastError = e;
	            return (int)e.Code;
	        }
	        // Cleared so that IsWrote turns true again only after SendProc writes a frame.
	        wrote = false;
	        lock (this)
	        {
	            // Incremented before the frame is queued, and SendProc decrements it after each
	            // write; two quick non-blocking calls give 2, which falls back to 0 once both
	            // frames are written.
	            ++m_SendQueueCount;
	        }

	        SendQueueItem item = new SendQueueItem();
	        byte[] b = new byte[data.Length];

	        item.data = b;
	        Array.Copy(data,b,size);
	        item.size = size;
	        lock (sendQueue.SyncRoot)
	        {
	            sendQueue.Enqueue(item);
	        }

	        RaiseOnProgress(32, 128);

	        // In blocking mode the queue drains on the caller's thread, and a NODEVICE failure
	        // comes back as its code without the final progress report. Otherwise every call
	        // starts its own thread, and sendThread holds only the latest one, the one that
	        // CancelThreads aborts.
	        if (blocking == true)
	        {
	            try
	            {
	                SendProc();
	            }
	            catch (PjException pe)
	            {
	                return (int)pe.Code;
	            }
	            RaiseOnProgress(128, 128);
	        }
	        else
	        {
	            lock (this)
	            {
	                try
	                {
	                    ThreadStart ts = new ThreadStart(SendProc);
	                    if (ts != null)
	                    {
		                    sendThread = new Thread(ts);
	                    }
	                    sendThread.Start();
	                }
	                catch (Exception ex)
	                {
	                    sendThread = null;
	                    // A thread that cannot be created or started is reported as
	                    // CREATETXTHREADFAILED (-32), with the cause kept as the inner exception.
	                    PjException e = new PjException(PjException.ErrorCode.CREATETXTHREADFAILED, "送信スレッドの生成に失敗しました。", ex);
	                    m_LastError = e;
	                    return (int)e.Code;
	                }
	            }
	        }
	        return 0;	// OK;
	    }

	    /// <summary>
	    /// Never waits for data: with nothing buffered it returns 0 and raises no event. Otherwise
	    /// Read returns up to size bytes already available; with 5 bytes waiting and size 64 it
	    /// returns 5 and raises OnResponse with 5. Negative results are ErrorCode values, so
	    /// callers separate data counts from failures by sign.
	    /// </summary>
	    public override int Receive(byte[] data, int size)
	    {
	        SerialPort p = serialPort;
	        if (p == null)
	        {
	            Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
	            return (int)PjException.ErrorCode.NODEVICE;
	        }
	        int rxSize = 0;
	        if (p.BytesToRead != 0)
	        {
	            try
	            {
	                rxSize=serialPort.Read(data, 0, size);
	                RaiseOnResponse(data,rxSize);
	                RaiseOnProgress(128, 128);
	            }
	            catch (System.ArgumentNullException)
	            {
	                Debug.WriteLine("APIの引数に不正なnullptrがあります。");
	                return (int)PjException.ErrorCode.ARGNULLPTR;
	            }
	            catch (System.ArgumentOutOfRangeException)
	            {
	                Debug.WriteLine("APIの引数に範囲外の数値があります。");
	                return (int)PjException.ErrorCode.ARGOUTOFRANGE;
	            }
	            catch (System.InvalidOperationException)
	            {
	                Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
	                return (int)PjException.ErrorCode.NODEVICE;
	            }
	        }
	        return rxSize;
	    }

	    /// <summary>
	    /// Wraps _Cancel in progress reports of 0 and 128 out of 128.
	    /// </summary>
	    public override void Cancel()
	    {
	        RaiseOnProgress(0, 128);
	        _Cancel();
	        RaiseOnProgress(128, 128);
	    }

		#region member accessor

		public Parity ParityBit
		{
			get {return parity;}
			set {parity = value;}
		}

		public int DataBit
		{
			get {return dataBit;}
			set{dataBit = value;}
		}
		public StopBits StopBit
		{
			get {return stopBit;}
			set{stopBit = value;}
		}

		public Handshake FlowControl
		{
			get {return flowControl ;}
			set{flowControl = value;}
		}

		#endregion

		// SendThreads
		protected void SendProc()
		{
			try
			{
				try
				{
					while(true)
					{
						SendQueueItem item;
						lock (sendQueue.SyncRoot)
						{
							if(sendQueue.Count==0)
								break;
							item = (SendQueueItem)sendQueue.Dequeue();
						}
						serialPort.Write(item.data,0,item.size);
						wrote = true;

						lock (this)
						{
							// The count is only lowered while it is positive, because _Cancel can
							// reset it to 0 while a write is in progress, and a plain decrement
							// would then go negative.
							int sendTmp=this.m_SendQueueCount;
							if(0<sendTmp)
							{
								this.m_SendQueueCount=sendTmp-1;
							}
						}
						RaiseOnSend(item.data,item.size);
					}
					RaiseOnProgress(128, 128);
				} 
				catch(InvalidOperationException e)
				{
					Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
					PjException pje = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。", e);
					m_LastError = pje;
					if(blocking==true)
						throw pje;
					RaiseOnError(pje);
				} 
				catch(ThreadAbortException e)
				{
		            PjException pje = new PjException(PjException.ErrorCode.USERCANCELED, "操作はキャンセルされました。", e);
					m_LastError = pje;
					RaiseOnError(pje);
				}
			}
			finally
			{
				lock (this)
				{
					sendThread = null;
				}
			}
		}

		/// <summary>
		/// Takes lock(this) so that it reads the same sendThread that Send assigns and SendProc
		/// clears.
		/// </summary>
		protected void CancelThreads()
		{
			lock (this)
			{
				Thread p = sendThread;
				if (p != null)
				{
					p.Abort();
				}
			}
		}

	    /// <summary>
	    /// Does nothing when no port is open. The send thread is aborted first so that it cannot
	    /// refill the driver buffers, then both buffers are discarded, ignoring any failure such as
	    /// a port that is already closed, and finally the queue and its count are emptied together.
	    /// </summary>
	    protected void _Cancel()
	    {
	        if (serialPort != null)
	        {
	            CancelThreads();
	            RaiseOnProgress(32, 128);

	            try
	            {
	                serialPort.DiscardInBuffer();
	            }
	            catch (Exception)
	            {
	            }
	            try
	            {
	                serialPort.DiscardOutBuffer();
	            }
	            catch (Exception)
	            {
	            }
	            RaiseOnProgress(64, 128);

	            lock (sendQueue.SyncRoot)
	            {
	                sendQueue.Clear();
	            }
	            lock (this)
	            {
	                m_SendQueueCount = 0;
	            }
	        }
	    }

	    /// <summary>
	    /// Both branches dispose the SerialPort and pass the same flag to the base, and the finally
	    /// makes the base call run even if disposing the port throws. Unlike Close, this neither
	    /// cancels queued sends nor resets the connected and wrote flags.
	    /// </summary>
	    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	    {
	        if (disposing)
	        {
	            try
	            {
	                IDisposable p = serialPort;
	                if (p != null)
	                {
	                    p.Dispose();
	                }
	            }
	            finally
	            {
	                base.Dispose(true);
	            }
	        }
	        else
	        {
	            try
	            {
	                IDisposable p = serialPort;
	                if (p != null)
	                {
	                    p.Dispose();
	                }
	            }
	            finally
	            {
	                base.Dispose(false);
	            }
	        }
	    }

	}
}
