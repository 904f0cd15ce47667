/*
 * Wraps one PortBase transport, created as TCP or serial by Open, and passes Open, Close, Send and
 * Cancel through to it. Open, Close and Send reset LastError to NOERROR and then copy the port's
 * LastError in a finally. Port events reach this object's subscribers through the _OnPort
 * handlers, which are attached when a port is created and detached by ReleasePort before it is
 * replaced. Receive polls port.Receive itself until the request is filled, a framed message is
 * complete, the line goes idle or the timeout passes. Open must run first, since Close, Send and
 * Cancel use port without a null check.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.VisualC;

namespace PelviNex
{
	internal class PjDevice : IDisposable
	{
		public delegate void SendEventHandler(byte[] cmd, int size);

		public delegate void ResponseEventHandler(byte[] cmd, int size);

		public delegate void ConnectedEventHandler();

		public delegate void ErrorEventHandler(PjException e);

		public delegate void ProgressEventHandler(int value, int max);

		private PortBase port;

		private DeviceType m_type;

		private PjException m_LastError;

		private SendEventHandler m_OnSend;

		private ResponseEventHandler m_OnResponse;

		private ConnectedEventHandler m_OnConnected;

		private ErrorEventHandler m_OnError;

		private ProgressEventHandler m_OnProgress;

		/// <summary>
		/// The accessors are marked Synchronized, which locks on this instance, so concurrent
		/// subscribers to these events cannot overwrite each other's Combine or Remove result.
		/// </summary>
		public event SendEventHandler OnSend
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnSend = (SendEventHandler)Delegate.Combine(m_OnSend, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnSend = (SendEventHandler)Delegate.Remove(m_OnSend, value);
			}
		}

		public event ResponseEventHandler OnResponse
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnResponse = (ResponseEventHandler)Delegate.Combine(m_OnResponse, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnResponse = (ResponseEventHandler)Delegate.Remove(m_OnResponse, value);
			}
		}

		public event ConnectedEventHandler OnConnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnConnected = (ConnectedEventHandler)Delegate.Combine(m_OnConnected, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnConnected = (ConnectedEventHandler)Delegate.Remove(m_OnConnected, value);
			}
		}

		public event ErrorEventHandler OnError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnError = (ErrorEventHandler)Delegate.Combine(m_OnError, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnError = (ErrorEventHandler)Delegate.Remove(m_OnError, value);
			}
		}

		public event ProgressEventHandler OnProgress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnProgress = (ProgressEventHandler)Delegate.Combine(m_OnProgress, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnProgress = (ProgressEventHandler)Delegate.Remove(m_OnProgress, value);
			}
		}

		/// <summary>
		/// Attached only for non-blocking LAN ports; the port is closed before subscribers see the
		/// error, so an OnError handler finds it already closed.
		/// </summary>
		private void _OnPortErrorHandle(PjException e)
		{
			port.Close();
			raise_OnError(e);
		}

		/// <summary>
		/// Unhooks this device's handlers before disposing the old port through the empty using
		/// block, so a replaced port no longer raises events here; a null port is skipped.
		/// </summary>
		private void ReleasePort()
		{
			PortBase old = port;
			if (old != null)
			{
				old.OnError -= this._OnPortErrorHandle;
				old.OnConnected -= this._OnPortConnectedHandle;
				old.OnSend -= this._OnPortSendHandle;
				old.OnProgress -= this._OnPortProgressHandle;
				using (old)
				{
				}
			}
		}

		/// <summary>
		/// Each forwarder copies the delegate into a local before the null check, so an unsubscribe
		/// on another thread cannot cause a null invocation.
		/// </summary>
		private void _OnPortSendHandle(byte[] cmd, int size)
		{
			SendEventHandler onSend = m_OnSend;
			if (onSend != null)
			{
				onSend(cmd, size);
			}
		}

		private void _OnPortResponseHandle(byte[] cmd, int size)
		{
			ResponseEventHandler onResponse = m_OnResponse;
			if (onResponse != null)
			{
				onResponse(cmd, size);
			}
		}

		private void _OnPortConnectedHandle()
		{
			ConnectedEventHandler onConnected = m_OnConnected;
			if (onConnected != null)
			{
				onConnected();
			}
		}

		private void _OnPortProgressHandle(int value, int max)
		{
			ProgressEventHandler onProgress = m_OnProgress;
			if (onProgress != null)
			{
				onProgress(value, max);
			}
		}

		public bool IsConnected
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				PortBase portBase = port;
				return portBase != null && portBase.IsConnected;
			}
		}

		public bool IsWrote
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				PortBase portBase = port;
				return portBase != null && portBase.IsWrote;
			}
		}

		public bool IsBlocking
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				PortBase portBase = port;
				return portBase != null && portBase.IsBlocking;
			}
		}

		public PjException LastError
		{
			get
			{
				return m_LastError;
			}
			set
			{
				m_LastError = value;
			}
		}

		public int SendQueueCount
		{
			get
			{
				PortBase portBase = port;
				int result;
				if (portBase == null)
				{
					result = 0;
				}
				else
				{
					result = portBase.SendQueueCount;
				}
				return result;
			}
		}

		[SpecialName]
		protected void raise_OnSend(byte[] value0, int value1)
		{
			SendEventHandler onSend = m_OnSend;
			if (onSend != null)
			{
				onSend(value0, value1);
			}
		}

		[SpecialName]
		protected void raise_OnResponse(byte[] value0, int value1)
		{
			ResponseEventHandler onResponse = m_OnResponse;
			if (onResponse != null)
			{
				onResponse(value0, value1);
			}
		}

		[SpecialName]
		protected void raise_OnConnected()
		{
			ConnectedEventHandler onConnected = m_OnConnected;
			if (onConnected != null)
			{
				onConnected();
			}
		}

		[SpecialName]
		protected void raise_OnError(PjException value0)
		{
			ErrorEventHandler onError = m_OnError;
			if (onError != null)
			{
				onError(value0);
			}
		}

		[SpecialName]
		protected void raise_OnProgress(int value0, int value1)
		{
			ProgressEventHandler onProgress = m_OnProgress;
			if (onProgress != null)
			{
				onProgress(value0, value1);
			}
		}

		public PjDevice()
		{
			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
		}

		private void ReleaseOnDispose()
		{
			IDisposable expr = m_LastError as IDisposable;
			if (expr != null)
			{
				expr.Dispose();
			}
			using (port)
			{
			}
		}

		private void ReleaseOnFinalize()
		{
			IDisposable expr = m_LastError as IDisposable;
			if (expr != null)
			{
				expr.Dispose();
			}
			using (port)
			{
			}
		}

		public int Open(DeviceType type, string name, string number)
		{
			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
			int result;
			try
			{
				result = Open(type, name, number, false);
			}
			finally
			{
				m_LastError = port.LastError;
			}
			return result;
		}

		/// <summary>
		/// Replaces any existing port with a new one of the requested type and opens it, returning
		/// the port's result, ARGOUTOFRANGE for an unknown type or OUTOFMEMORY.
		/// </summary>
		public int Open(DeviceType type, string name, string number, [MarshalAs(UnmanagedType.U1)] bool blocking)
		{
			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
			int result;
			try
			{
				switch (type)
				{
				// Error and connected events are wired only for non-blocking LAN opens; a blocking
				// open reports failure through its return value instead.
				case DeviceType.LAN_DEV:
					ReleasePort();
					port = new PortTcp();
					if (!blocking)
					{
						port.OnError += this._OnPortErrorHandle;
						port.OnConnected += this._OnPortConnectedHandle;
					}
					port.OnSend += this._OnPortSendHandle;
					port.OnProgress += this._OnPortProgressHandle;
					break;
				case DeviceType.RS232C_DEV:
					ReleasePort();
					port = new PortCom();
					port.OnSend += this._OnPortSendHandle;
					port.OnProgress += this._OnPortProgressHandle;
					break;
				// Returns before ReleasePort runs, so an unrecognized type leaves the current port
				// and m_type as they were.
				default:
					result = (int)PjException.ErrorCode.ARGOUTOFRANGE;
					return result;
				}

				m_type = type;
			}
			catch (OutOfMemoryException)
			{
				result = (int)PjException.ErrorCode.OUTOFMEMORY;
				return result;
			}
			try
			{
				result = port.Open(name, number, blocking);
			}
			finally
			{
				m_LastError = port.LastError;
			}

			return result;
		}

		public int Close()
		{
			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
			int result;
			try
			{
				result = port.Close();
			}
			finally
			{
				m_LastError = port.LastError;
			}
			return result;
		}

		/// <summary>
		/// For TCP the port copies the first size bytes into its queue, so the caller may reuse
		/// data once Send returns.
		/// </summary>
		public int Send(byte[] data, int size)
		{
			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
			int result;
			try
			{
				result = port.Send(data, size);
			}
			finally
			{
				m_LastError = port.LastError;
			}
			return result;
		}

		/// <summary>
		/// Fills data, which must hold at least size bytes, and returns the byte count or an error
		/// code. With FrameFlg set, reading also stops once the message's length field says it is
		/// complete, or 600 ms after the last new bytes; timeout is an overall limit in
		/// milliseconds, and a negative value removes it.
		/// </summary>
		public int Receive(byte[] data, int size, int timeout, [MarshalAs(UnmanagedType.U1)] bool FrameFlg)
		{
			byte[] array = new byte[size];
			byte[] array2 = new byte[2];

			m_LastError = new PjException(PjException.ErrorCode.NOERROR);
			PortBase portBase = port;
			if (portBase == null)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				PjException ex = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。");
				m_LastError = ex;
				return (int)ex.Code;
			}
			if (!portBase.IsConnected)
			{
				Debug.WriteLine("接続されていないデバイスに対して操作を実行しようとしました。");
				PjException ex2 = new PjException(PjException.ErrorCode.NODEVICE, "接続されていないデバイスに対して操作を実行しようとしました。");
				m_LastError = ex2;
				return (int)ex2.Code;
			}

			int num6;
			if (FrameFlg)
			{
				num6 = 600;
			}
			else
			{
				num6 = 0;
			}
			// num counts bytes placed in data; num2 is the overall deadline and num7 the idle
			// deadline, both in Environment.TickCount milliseconds; num6 is 600 only for framed
			// reads.
			int num = 0;
			int startTick = Environment.TickCount;
			int num2 = startTick + timeout;
			int num7 = num6 + startTick;

			int result;
			for (;;)
			{
				raise_OnProgress(num, size);
				int num8 = size - num;
				// Requests at most the bytes still missing; a negative return is treated as
				// failure and ends the loop with the port's LastError.
				int num9 = port.Receive(array, num8);
				if (num9 < 0)
				{
					m_LastError = port.LastError;
					result = num9;
					break;
				}
				int num10;
				// Clamps the copy to the remaining space: with size 10 and 4 bytes held, a 3-byte
				// chunk copies 3 and a 9-byte chunk copies only 6.
				if (num9 + num < size)
				{
					num10 = num9;
				}
				else
				{
					num10 = num8;
				}
				Array.Copy(array, 0, data, num, num10);
				num += num10;
				// Bytes 5 and 6 are read as two ASCII hex digits giving a length, and the message
				// is complete at that length plus 9; "1A" gives 26, so reading stops at 35 bytes.
				// Non-hex characters make Convert.ToInt32 throw a FormatException out of Receive.
				if (FrameFlg && num >= 7)
				{
					array2[0] = data[5];
					array2[1] = data[6];
					string @string = new ASCIIEncoding().GetString(array2);
					if (num >= Convert.ToInt32(@string, 16) + 9)
					{
						result = num;
						break;
					}
				}

				// Any chunk with data moves the idle deadline 600 ms past now; once bytes are held
				// and it passes, they are returned.
				int tickCount = Environment.TickCount;
				if (FrameFlg)
				{
					if (num10 != 0)
					{
						num7 = tickCount + num6;
					}
					if (num != 0 && num7 < tickCount)
					{
						result = num;
						break;
					}
				}
				// At the overall deadline, nothing received gives RXTIMEOUT with LastError set,
				// while a partial read returns its count.
				if (timeout >= 0 && num2 < tickCount)
				{
					if (num == 0)
					{
						PjException ex4 = new PjException(PjException.ErrorCode.RXTIMEOUT, "受信タイムアウトが発生しました。");
						m_LastError = ex4;
						result = (int)ex4.Code;
					}
					else
					{
						result = num;
					}
					break;
				}
				// The loop polls again at once, with no wait, until data reaches size or a break
				// above.
				result = num;
				if (num >= size)
				{
					break;
				}
			}

			// Only a positive count fires the final progress report and OnResponse, passing the
			// bytes actually received.
			if (result > 0)
			{
				ProgressEventHandler onProgress = m_OnProgress;
				if (onProgress != null)
				{
					onProgress(size, size);
				}
				ResponseEventHandler onResponse = m_OnResponse;
				if (onResponse != null)
				{
					onResponse(data, num);
				}
			}
			return result;
		}

		public void Cancel()
		{
			port.Cancel();
		}

		/// <summary>
		/// Both paths release the same resources, so explicit and finalizer disposal behave alike
		/// here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseOnDispose();
				return;
			}
			ReleaseOnFinalize();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
