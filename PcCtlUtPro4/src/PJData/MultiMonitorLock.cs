using System;

namespace PJData
{
	/// <summary>
	/// マルチモニター用クリティカル・セクション
	/// </summary>
	public class MultiMonitorLock : IDisposable
	{
		public MultiMonitorLock()
		{
		}

		~MultiMonitorLock()
		{
			Dispose(false);
		}

		#region IDisposable Member

		protected virtual void Dispose(bool b)
		{
			if (b) {
				#if	(TRACE)
				System.Diagnostics.Trace.WriteLine("!MultiMonitorLock()");
				#endif
			}
			else {
				#if	(TRACE)
				System.Diagnostics.Trace.WriteLine("!MultiMonitorLock()");
				#endif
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
