/*
 * Implements PortBase over a TcpClient. Open parses the host and port number, configures the
 * client and connects either on the calling thread or on openThread, which reports through OnError
 * and OnConnected. Send copies each buffer into sendQueue and drains it with SendProc, inline when
 * blocking or on a single sendThread that HasPendingSend releases under the instance lock once the
 * queue is empty, while m_SendQueueCount tracks unsent items under the same lock. Receive does not
 * wait for data: it reads only when the stream has some and otherwise returns 0. Cancel aborts the
 * worker threads, shuts the socket down and empties the queue, and Close runs Cancel before
 * releasing the client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

using Microsoft.VisualC;

namespace PelviNex
{
	internal class PortTcp : PortBase
	{
		private string host;
		private int port;

		private TcpClient tcpClient;
		/// <summary>
		/// The non-blocking connect thread; OpenProc clears it under the lock when the attempt
		/// ends, so CancelThreads no longer sees it.
		/// </summary>
		private Thread openThread;
		private Thread sendThread;

		public PortTcp()
		{
			bool flag = false;
			try
			{
				m_LastError = new PjException(PjException.ErrorCode.NOERROR);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		private void ReleaseOnDispose()
		{
			using (tcpClient)
			{
			}
		}

		private void ReleaseOnFinalize()
		{
			using (tcpClient)
			{
			}
		}

		/// <summary>
		/// Returns 0 once connected (blocking) or once the connect thread has started
		/// (non-blocking), whose outcome arrives later through OnConnected or OnError.
		/// </summary>
		public override int Open(string name, string number, [MarshalAs(UnmanagedType.U1)] bool blocking)
		{
			RaiseOnProgress(0, 128);

			int result;
			if (connected)
			{
				Debug.WriteLine("既に接続されているデバイスをオープンしようとしました。");
				PjException ex = new PjException(PjException.ErrorCode.ALREADYOPENED, "既に接続されているデバイスをオープンしようとしました。");
				m_LastError = ex;
				result = (int)ex.Code;
			}
			else
			{
				// A null name or number gives ARGNULLPTR, a non-numeric number ARGSTRINGERROR and
				// one too large for int ARGOUTOFRANGE; a number that fits int but not the TCP port
				// range fails later in Connect, also as ARGOUTOFRANGE.
				try
				{
					host = string.Copy(name);
					port = int.Parse(number);
				}
				catch (ArgumentNullException)
				{
					result = (int)PjException.ErrorCode.ARGNULLPTR;
					return result;
				}
				catch (FormatException)
				{
					result = (int)PjException.ErrorCode.ARGSTRINGERROR;
					return result;
				}
				catch (OverflowException)
				{
					result = (int)PjException.ErrorCode.ARGOUTOFRANGE;
					return result;
				}
				this.blocking = blocking;
				try
				{
					TcpClient tcpClient2 = new TcpClient();
					tcpClient = tcpClient2;
					// NoDelay turns off Nagle batching so short commands go out at once; lingering
					// is disabled, so the 10-second value is not used.
					tcpClient2.NoDelay = true;
					tcpClient.ExclusiveAddressUse = false;
					LingerOption lingerState = new LingerOption(false, 10);
					tcpClient.LingerState = lingerState;
					RaiseOnProgress(64, 128);
					if (blocking)
					{
						try
						{
							OpenProc();
						}
						catch (PjException ex)
						{
							int num = (int)ex.Code;
							result = num;
							return result;
						}
					}
					else
					{
						// openThread is assigned and started under the instance lock that
						// CancelThreads and OpenProc use to read and clear it.
						try
						{
							Monitor.Enter(this);
							Thread thread = new Thread(OpenProc);
							openThread = thread;
							thread.Start();
						}
						finally
						{
							Monitor.Exit(this);
						}
					}
				}
				catch (OutOfMemoryException)
				{
					tcpClient = null;
					openThread = null;
					result = (int)PjException.ErrorCode.OUTOFMEMORY;
					return result;
				}
				catch (Exception ex2)
				{
					tcpClient = null;
					openThread = null;
					throw ex2;
				}
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Returns 1 after a successful close, or NODEVICE without touching LastError when no
		/// client exists.
		/// </summary>
		public override int Close()
		{
			RaiseOnProgress(0, 128);

			int result;
			if (tcpClient == null)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				result = (int)PjException.ErrorCode.NODEVICE;
			}
			else
			{
				Cancel();
				RaiseOnProgress(96, 128);

				try
				{
					if (tcpClient.Connected)
					{
						tcpClient.GetStream().Close();
					}
				}
				catch (Exception)
				{
				}

				tcpClient.Close();
				using (tcpClient)
				{
				}

				// With tcpClient null, later Send, Receive and Close report NODEVICE until Open
				// runs again.
				tcpClient = null;
				connected = false;
				wrote = false;
				m_LastError = new PjException(PjException.ErrorCode.NOERROR);
				RaiseOnProgress(128, 128);
				result = 1;
			}
			return result;
		}

		public override int Send(byte[] data, int size)
		{
			int result;
			RaiseOnProgress(0, 128);
			if (tcpClient == null)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				PjException ex = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。");
				m_LastError = ex;
				result = (int)ex.Code;
			}
			else
			{
				wrote = false;
				Monitor.Enter(this);
				m_SendQueueCount++;
				Monitor.Exit(this);

				SendQueueItem sendQueueItem = new SendQueueItem();
				// The copy lets the caller reuse data; only the first size bytes are copied, and a
				// size beyond data.Length makes Array.Copy throw.
				byte[] array = new byte[data.Length];
				sendQueueItem.data = array;
				Array.Copy(data, array, size);
				sendQueueItem.size = size;
				sendQueue.Enqueue(sendQueueItem);
				RaiseOnProgress(32, 128);

				if (blocking)
				{
					try
					{
						SendProc();
						RaiseOnProgress(128, 128);
						result = 0;
					}
					catch (PjException ex)
					{
						connected = tcpClient.Connected;
						result = (int)ex.Code;
					}
				}
				else
				{
					// A thread is started only when none is registered; a running one picks up the
					// new item because HasPendingSend checks the queue under this same lock, and
					// one that has already released sendThread is replaced here.
					try
					{
						Monitor.Enter(this);
						ThreadStart start = new ThreadStart(SendProc);
						if (sendThread == null)
						{
							sendThread = new Thread(start);
							sendThread.Start();
						}
						result = 0;
					}
					catch (Exception ex)
					{
						sendThread = null;
						PjException ex2 = new PjException(PjException.ErrorCode.CREATETXTHREADFAILED, "送信スレッドの生成に失敗しました。", ex);
						m_LastError = ex2;
						result = (int)ex2.Code;
					}
					finally
					{
						connected = tcpClient.Connected;
						Monitor.Exit(this);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when nothing is available, otherwise the bytes read, raising OnResponse for
		/// them; a read of 0 bytes after data was reported available is taken as the peer resetting
		/// the connection.
		/// </summary>
		public override int Receive(byte[] data, int size)
		{
			RaiseOnProgress(0, 0);
			if (tcpClient == null)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				return (int)PjException.ErrorCode.NODEVICE;
			}
			NetworkStream st = null;
			try
			{
				st = tcpClient.GetStream();
			}
			catch (InvalidOperationException)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				connected = tcpClient.Connected;
				int result = (int)PjException.ErrorCode.NODEVICE;
				return result;
			}
			int num = 0;
			if (st.DataAvailable)
			{
				int result;
				try
				{
					num = st.Read(data, 0, size);
				}
				catch (ArgumentNullException)
				{
					Debug.WriteLine("APIの引数に不正なnullptrがあります。");
					result = (int)PjException.ErrorCode.ARGNULLPTR;
					return result;
				}
				catch (ArgumentOutOfRangeException)
				{
					Debug.WriteLine("APIの引数に範囲外の数値があります。");
					result = (int)PjException.ErrorCode.ARGOUTOFRANGE;
					return result;
				}
				catch (Exception)
				{
					Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
					result = (int)PjException.ErrorCode.NODEVICE;
					return result;
				}
				finally
				{
					connected = tcpClient.Connected;
				}
				if (num == 0)
				{
					Debug.WriteLine("受信時に接続先からソケットをリセットされました。");
					m_LastError = new PjException(PjException.ErrorCode.RXSOCKETRESET, "受信時に接続先からソケットをリセットされました。");
					result = (int)PjException.ErrorCode.RXSOCKETRESET;
					return result;
				}
				RaiseOnResponse(data, num);
				RaiseOnProgress(128, 128);
			}
			return num;
		}

		public override void Cancel()
		{
			RaiseOnProgress(0, 128);
			_Cancel();
			RaiseOnProgress(128, 128);
		}

		/// <summary>
		/// On failure a blocking open gets the PjException thrown, a non-blocking one gets it
		/// through OnError; execution then still reaches RaiseOnConnected, so OnConnected alone
		/// does not mean the connect succeeded.
		/// </summary>
		protected void OpenProc()
		{
			try
			{
				try
				{
					tcpClient.Connect(host, port);
					connected = tcpClient.Connected;
				}
				catch (ArgumentOutOfRangeException ex)
				{
					PjException ex2 = new PjException(PjException.ErrorCode.ARGOUTOFRANGE, "APIの引数に範囲外の数値があります。", ex);
					m_LastError = ex2;
					if (blocking)
					{
						throw ex2;
					}
					RaiseOnError(ex2);
				}
				catch (SocketException ex3)
				{
					PjException ex2 = new PjException(PjException.ErrorCode.OPENSOCKETEXCEPTION, "オープン時にソケットエラーが発生しました。", ex3);
					m_LastError = ex2;
					if (blocking)
					{
						throw ex2;
					}
					RaiseOnError(ex2);
				}
			}
			finally
			{
				Monitor.Enter(this);
				openThread = null;
				Monitor.Exit(this);
			}
			RaiseOnProgress(128, 128);
			RaiseOnConnected();
		}

		/// <summary>
		/// Checks the queue and, when it is empty, releases sendThread if the caller owns it, in
		/// one locked step, so an item queued by Send is either seen here or gets a new thread.
		/// </summary>
		private bool HasPendingSend()
		{
			Monitor.Enter(this);
			try
			{
				if (sendQueue.Count > 0)
				{
					return true;
				}
				if (sendThread == Thread.CurrentThread)
				{
					sendThread = null;
				}
				return false;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		protected void SendProc()
		{
			try
			{
				try
				{
					NetworkStream ns = tcpClient.GetStream();
					while (HasPendingSend())
					{
						SendQueueItem sendQueueItem = (SendQueueItem)sendQueue.Dequeue();
						ns.Write(sendQueueItem.data, 0, sendQueueItem.size);
						wrote = true;
						Monitor.Enter(this);
						// Floored at 0 because _Cancel may have reset the count while this item
						// was being written.
						int num = m_SendQueueCount;
						if (num > 0)
						{
							m_SendQueueCount = num - 1;
						}
						Monitor.Exit(this);

						RaiseOnSend(sendQueueItem.data, sendQueueItem.size);
					}
					RaiseOnProgress(128, 128);
				}
				catch (InvalidOperationException ex)
				{
					Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
					PjException ex2 = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。", ex);
					m_LastError = ex2;
					if (blocking)
					{
						throw ex2;
					}
					RaiseOnError(ex2);
				}
				catch (IOException ex3)
				{
					// 10054 is the Winsock connection-reset error and becomes TXSOCKETRESET; other
					// socket errors and IO errors without a socket cause become TXSOCKETEXCEPTION.
					SocketException ex = ex3.InnerException as SocketException;
					if (ex != null)
					{
						if (10054 == ex.ErrorCode)
						{
							m_LastError = new PjException(PjException.ErrorCode.TXSOCKETRESET, ex.ErrorCode, "送信時に接続先からソケットをリセットされました。", ex3);
						}
						else
						{
							m_LastError = new PjException(PjException.ErrorCode.TXSOCKETEXCEPTION, ex.ErrorCode, "送信時にソケットエラーが発生しました。", ex3);
						}
					}
					else
					{
						m_LastError = new PjException(PjException.ErrorCode.TXSOCKETEXCEPTION, "送信時にソケットエラーが発生しました。", ex3);
					}
					if (blocking)
					{
						throw m_LastError;
					}
					RaiseOnError(m_LastError);
				}
				catch (ThreadAbortException ex4)
				{
					PjException ex2 = new PjException(PjException.ErrorCode.USERCANCELED, "操作はキャンセルされました。", ex4);
					m_LastError = ex2;
					RaiseOnError(ex2);
				}
			}
			finally
			{
				// Runs on every exit, so connected is refreshed and a send thread leaving by
				// exception still releases sendThread.
				connected = tcpClient.Connected;
				Monitor.Enter(this);
				if (sendThread == Thread.CurrentThread)
				{
					sendThread = null;
				}
				Monitor.Exit(this);
			}
		}

		protected void CancelThreads()
		{
			Monitor.Enter(this);

			try
			{
				Thread thread = openThread;
				if (thread != null)
				{
					thread.Abort();
				}
				Thread thread2 = sendThread;
				if (thread2 != null)
				{
					thread2.Abort();
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Worker threads are aborted first, then the socket is shut down both ways, ignoring
		/// errors from one already closed or disposed; the queue and counter are reset last.
		/// </summary>
		protected void _Cancel()
		{
			if (tcpClient != null)
			{
				CancelThreads();
				RaiseOnProgress(32, 128);
				Socket client = tcpClient.Client;
				try
				{
					client.Shutdown(SocketShutdown.Both);
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
				finally
				{
					TcpClient currentClient = this.tcpClient;
					if (currentClient != null)
					{
						connected = currentClient.Connected;
					}
					else
					{
						connected = false;
					}
				}
				RaiseOnProgress(64, 128);
				sendQueue.Clear();

				Monitor.Enter(this);
				m_SendQueueCount = 0;
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The client is released inside a try so the base class disposal runs even if that release
		/// throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseOnDispose();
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
					ReleaseOnFinalize();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
