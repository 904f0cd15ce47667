/*
 * Searches COM1 through COM256 for a device that answers over RS-232C, and lists each hit with its
 * port and name. Pressing Start arms a Windows Forms timer. Each tick stops the timer and runs one
 * pass of f_SearchProc on a new thread, and each pass either rearms the timer through the UI
 * thread or closes the form, so passes never overlap. A pass probes one port at the current baud
 * rate, skipping ports the system does not report, and steps down from 38400 to 4800 before moving
 * to the next port. m_blnSearching is read on both threads and carries a stop request to the
 * worker, which then closes the form.
 */
namespace PcCtlUtPro4
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	
	using CommonLib;
	using PelviNex;
	
	public class FormAutoSearchSerial : Form
	{
		/// <summary>
		/// Raised on the UI thread for each port where a device answered, with the port name and
		/// the device name; the name is empty when it could not be read.
		/// </summary>
		public event HitSerialSearchDelegate OnHitSerialSearch;
		protected void raise_OnHitSerialSearch(string value0, string value1)
		{
			// Copying the handler into a local means a handler removed between the null check and
			// the call cannot cause a call through null.
			HitSerialSearchDelegate temp1 = OnHitSerialSearch;
			if ((object) temp1 != null) temp1(value0, value1);
			return;
		}
		public const int INITIAL_COM_PORT = 1;
		public const int MAX_COM_PORT = 256;
		public const int IMAGE_CHANGE_INTERVAL = 1;
		public const string INITIAL_BAUD = "38400";
		/// <summary>
		/// Return codes of the three-argument f_SerialSearch: a device was found, the port is
		/// absent from the system, or the port exists but no device answered.
		/// </summary>
		public const int SEARCH_NOERROR = 0;
		public const int SEARCH_NOPORT = -1;
		public const int SEARCH_NOPJ = -2;
		protected int m_intNumOfImages;
		protected int m_intImageChangeIntervalCount;
		/// <summary>
		/// Set to 16 by f_SearchStart; while it is above zero, each pass only animates and rearms
		/// the timer, so probing starts after 16 ticks.
		/// </summary>
		protected int m_intSearchImageMoving;
		/// <summary>
		/// Written on the UI thread and read by the worker; clearing it makes the worker end the
		/// search at its next check.
		/// </summary>
		protected bool m_blnSearching;
		protected int m_intSearchPort;
		/// <summary>
		/// Created at the first port that exists, then reused for every later probe.
		/// </summary>
		protected PjManager m_mngTemp;
		protected CResourceAccess m_Resources;
		/// <summary>
		/// Holds one of 38400, 19200, 9600 or 4800, the only rates the step-down switch in
		/// f_SearchProc matches.
		/// </summary>
		protected string m_strSearchBaud;
		/// <summary>
		/// These delegates let the worker thread hand calls to the UI thread through BeginInvoke.
		/// </summary>
		public delegate void AddListDelegate(string strPort, string strName);
		public delegate void HitSerialSearchDelegate(string strPort, string pjName);
		public delegate void RaiseOnHitSerialSearchDelegate(string strPort, string strName);
		public delegate void SearchStopDelegate();
		public delegate void TimerStartDelegate();
		public delegate void UpdateDelegate(string strMessage);
		protected override void
		Dispose([MarshalAs(UnmanagedType.U1)] bool b)
		{
			// On managed disposal, Dispose02 runs first, and the finally still disposes the base
			// form if it throws.
			if (b)
			{
				try
				{
					Dispose02();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
			return;
		}
		private void Dispose02()
		{
			CResourceAccess temp1 = m_Resources;
			if (temp1 != null) temp1.Dispose();
			IContainer temp2 = components;
			if (temp2 != null) temp2.Dispose();
			return;
		}
		// <summary>
		// コンストラクタ
		// </summary>
		public FormAutoSearchSerial()
		:
		base ()
		{
			bool temp1 = false;
			// temp1 marks success; if InitializeComponent or resource loading throws, the finally
			// disposes the half-built form before the exception leaves.
			try
			{
				InitializeComponent();
				
				m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
				
				temp1 = true;
			}
			finally
			{
				if (! temp1) base.Dispose(true);
			}
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutoSearchSerial));
			this.btnStart = new System.Windows.Forms.Button();
			this.edtMessage = new System.Windows.Forms.TextBox();
			this.lsvResult = new System.Windows.Forms.ListView();
			this.tmrSearchInterval = new System.Windows.Forms.Timer(this.components);
			this.pbxSearchImage = new System.Windows.Forms.PictureBox();
			this.imgSearchIcons = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbxSearchImage)).BeginInit();
			
			this.SuspendLayout();
			// btnStart
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.Name = "btnStart";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			this.btnStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnStart_KeyDown);
			// edtMessage
			this.edtMessage.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edtMessage, "edtMessage");
			this.edtMessage.Name = "edtMessage";
			this.edtMessage.ReadOnly = true;
			this.edtMessage.TabStop = false;
			this.edtMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtMessage_KeyDown);
			// lsvResult
			this.lsvResult.FullRowSelect = true;
			this.lsvResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			resources.ApplyResources(this.lsvResult, "lsvResult");
			this.lsvResult.MultiSelect = false;
			this.lsvResult.Name = "lsvResult";
			this.lsvResult.TabStop = false;
			this.lsvResult.UseCompatibleStateImageBehavior = false;
			this.lsvResult.View = System.Windows.Forms.View.Details;
			this.lsvResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvResult_KeyDown);
			// tmrSearchInterval
			this.tmrSearchInterval.Tick += new System.EventHandler(this.tmrSearchInterval_Tick);
			// pbxSearchImage
			resources.ApplyResources(this.pbxSearchImage, "pbxSearchImage");
			this.pbxSearchImage.MaximumSize = new System.Drawing.Size(48, 50);
			this.pbxSearchImage.Name = "pbxSearchImage";
			this.pbxSearchImage.TabStop = false;
			// imgSearchIcons
			this.imgSearchIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgSearchIcons.ImageStream")));
			this.imgSearchIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgSearchIcons.Images.SetKeyName(0, "PJ1.ico");
			this.imgSearchIcons.Images.SetKeyName(1, "PJ2.ico");
			this.imgSearchIcons.Images.SetKeyName(2, "PJ3.ico");
			this.imgSearchIcons.Images.SetKeyName(3, "PJ4.ico");
			this.imgSearchIcons.Images.SetKeyName(4, "PJ5.ico");
			this.imgSearchIcons.Images.SetKeyName(5, "PJ6.ico");
			this.imgSearchIcons.Images.SetKeyName(6, "PJ7.ico");
			this.imgSearchIcons.Images.SetKeyName(7, "PJ8.ico");
			// FormAutoSearchSerial
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbxSearchImage);
			this.Controls.Add(this.lsvResult);
			this.Controls.Add(this.edtMessage);
			this.Controls.Add(this.btnStart);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAutoSearchSerial";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAutoSearchSerial_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAutoSearchSerial_KeyDown);
			this.Load += new System.EventHandler(this.FormAutoSearchSerial_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbxSearchImage)).EndInit();
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.TextBox edtMessage;
		private System.Windows.Forms.ListView lsvResult;
		private System.Windows.Forms.Timer tmrSearchInterval;
		private System.Windows.Forms.PictureBox pbxSearchImage;
		private System.Windows.Forms.ImageList imgSearchIcons;

		private System.ComponentModel.IContainer components;
		private void FormAutoSearchSerial_Load(object sender, EventArgs e)
		{
			m_intNumOfImages = 0;
			m_intImageChangeIntervalCount = 0;
			m_blnSearching = false;
			m_intSearchPort = INITIAL_COM_PORT;
			m_strSearchBaud = INITIAL_BAUD;
			// Shows the first frame; f_UpdateSearchImage advances from index 0.
			pbxSearchImage.Image = imgSearchIcons.Images[0];
			f_FormatList();
			return;
		}
		private void FormAutoSearchSerial_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close while searching is cancelled and the search is flagged to stop; the worker's
			// next f_TimerStartCall then posts a close that succeeds.
			if (m_blnSearching)
			{
				e.Cancel = true;
				btnStart.Enabled = false;
				f_SearchStop();
			}
			return;
		}
		private void FormAutoSearchSerial_KeyDown(object sender, KeyEventArgs e)
		{
			f_FormKeyDown(sender, e);
			return;
		}
		private void tmrSearchInterval_Tick(object sender, EventArgs e)
		{
			Thread thrSearch;
			
			// The timer is stopped before the thread starts, so each tick acts once and the next
			// pass waits until f_SearchProc rearms it.
			thrSearch = new Thread(f_SearchProc);
			tmrSearchInterval.Stop();
			thrSearch.Start();
			return;
		}
		private void btnStart_Click(object sender, EventArgs e)
		{
			// The stop path leaves the button disabled because the form closes once the worker
			// sees the flag; the start path re-enables it so the same button, now relabelled, can
			// end the search.
			btnStart.Enabled = false;
			if (m_blnSearching)
			{
				f_SearchStop();
			}
			else
			{
				f_SearchStart();
				btnStart.Enabled = true;
			}
			return;
		}
		private void btnClose_Click(object sender, EventArgs e)
		{
			f_FormClose();
			return;
		}
		private void btnStart_KeyDown(object sender, KeyEventArgs e)
		{
			f_FormKeyDown(sender, e);
			return;
		}
		private void edtMessage_KeyDown(object sender, KeyEventArgs e)
		{
			f_FormKeyDown(sender, e);
			return;
		}
		private void lsvResult_KeyDown(object sender, KeyEventArgs e)
		{
			f_FormKeyDown(sender, e);
			return;
		}
		private void f_FormClose()
		{
			this.Close();
			return;
		}
		private void f_FormCloseCall()
		{
			// Only BeginInvoke is used, so the worker does not wait for the close to finish.
			BeginInvoke(new SearchStopDelegate(f_FormClose));
			
			return;
		}
		// サーチの開始
		private void f_SearchStart()
		{
			m_intSearchImageMoving = 16;
			f_ClearList();
			m_blnSearching = true;
			m_intSearchPort = INITIAL_COM_PORT;
			btnStart.Text = m_Resources.GetString((string) "AutoSearchSerialButtonStop");
			tmrSearchInterval.Start();
			return;
		}
		// サーチの停止
		private void f_SearchStop()
		{
			// When no search is running, for example after the worker already cleared the flag,
			// stopping means closing the form.
			if (m_blnSearching)
			{
				m_blnSearching = false;
			}
			else
			{
				f_FormClose();
			}
			return;
		}
		// スレッドからサーチの停止
		private void f_SearchStopCall()
		{
			// EndInvoke right after BeginInvoke blocks the worker until the UI thread has run
			// f_SearchStop, which makes this a synchronous cross-thread call.
			IAsyncResult result = BeginInvoke(new SearchStopDelegate(f_SearchStop));
			this.EndInvoke(result);
			return;
		}
		// サーチ中のメッセージの表示
		private void f_UpdateSearchingText(string strMessage)
		{
			edtMessage.Text = strMessage;
			this.Update();
			return;
		}
		// スレッドからサーチ中のメッセージの表示
		private void f_UpdateSearchingTextCall(string strMessage)
		{
			if (m_blnSearching)
			{
				IAsyncResult result = BeginInvoke(new UpdateDelegate(f_UpdateSearchingText),new object[]{strMessage});
				this.EndInvoke(result);
			}
			return;
		}
		// スレッドからリストに追加
		private void f_AddListCall(string strPort, string strName)
		{
			IAsyncResult result = BeginInvoke(new AddListDelegate(f_AddList),new object[]{strPort,strName});
			this.EndInvoke(result);
			return;
		}
		// サーチ用のタイマの開始
		private void f_TimerStart()
		{
			tmrSearchInterval.Start();
			return;
		}
		// スレッドからサーチ用のタイマの開始
		private void f_TimerStartCall()
		{
			// Once stopped, the pass closes the form instead of rearming the timer; this is how a
			// stop request completes.
			if (m_blnSearching)
			{
				IAsyncResult result = BeginInvoke(new TimerStartDelegate(f_TimerStart));
				this.EndInvoke(result);
			}
			else
			{
				f_FormCloseCall();
			}
			return;
		}
		private void f_RaiseOnHitSerialSearch(string strPort, string strName)
		{
			raise_OnHitSerialSearch(strPort, strName);
		}
		private void f_RaiseOnHitSerialSearchCall(string strPort, string strName)
		{
			if (m_blnSearching)
			{
				IAsyncResult result = BeginInvoke(new RaiseOnHitSerialSearchDelegate(f_RaiseOnHitSerialSearch),new object[]{strPort,strName});
				this.EndInvoke(result);
			}
			return;
		}
		// PJサーチの処理
		private void f_SearchProc()
		{
			string strPort;
			int intResult;
			string strName = null;
			bool blnMaxBaud;
			int tmpILoopForResult;
			
			blnMaxBaud = true;
			f_UpdateSearchImage();
			
			tmpILoopForResult = m_intSearchImageMoving;
			
			if(tmpILoopForResult>0)
			{
				m_intSearchImageMoving=tmpILoopForResult-1;
				f_TimerStartCall();
			}
			else
			{
				strPort = "COM" + m_intSearchPort.ToString();
				f_UpdateSearchingTextCall(string.Format(m_Resources.GetString("AutoSearchSerialMsgSearching"), strPort));
				intResult = f_SerialSearch(strPort, m_strSearchBaud, ref strName);
				
				// Absent ports are skipped within one pass: if the system has COM1 and COM5, a
				// pass at port 2 walks 3, 4, 5 and probes COM5; the animation advances at every
				// port number divisible by 32.
				if (intResult == SEARCH_NOPORT)
				{
					do
					{
						tmpILoopForResult = m_intSearchPort;
						if(tmpILoopForResult >= MAX_COM_PORT)
						{
							break;
						}
						else
						{
							m_intSearchPort = tmpILoopForResult+1;
							if (((tmpILoopForResult+1) % (int) 32) == 0) f_UpdateSearchImage();
							
							strPort = "COM" + m_intSearchPort.ToString();
							f_UpdateSearchingTextCall(string.Format(m_Resources.GetString("AutoSearchSerialMsgSearching"), strPort));
							intResult = f_SerialSearch(strPort, m_strSearchBaud, ref strName);
						}
					}
					while(
						(intResult == SEARCH_NOPORT)
						
					);
				}
				
				// Baud step-down goes 38400, 19200, 9600, 4800; each step down waits up to 60 ×
				// 100 ms (less if stopped) and clears blnMaxBaud so the same port is retried.
				// After a 4800 failure the rate returns to 38400 and blnMaxBaud stays true, so the
				// port is given up.
				if (intResult == SEARCH_NOPJ)
				{
					if (m_strSearchBaud == "4800")
					{
						m_strSearchBaud = INITIAL_BAUD;
					}
					else
					{
						switch (int.Parse(m_strSearchBaud))
						{
							case 19200:
							
							m_strSearchBaud = "9600";
							break;
							
							case 38400:
							
							m_strSearchBaud = "19200";
							break;
							
							case 9600:
							
							m_strSearchBaud = "4800";
							break;
						}
						for ( int i = 1; ; i++)
						{
							if (!m_blnSearching) break;
							f_UpdateSearchImage();
							Thread.Sleep(100);
							
							if (i >= 60) break;
						}
						blnMaxBaud = false;
					}
				}
				else if (intResult == SEARCH_NOERROR)
				{
					f_AddListCall(strPort, strName);
					f_RaiseOnHitSerialSearchCall(strPort, strName);
				}
				
				// blnMaxBaud true means this port is finished: found, absent, or failed at 4800.
				// At port 256 the search ends: text cleared, flag cleared through the UI thread,
				// port reset, form closed. Below 256, the next pass tries the next port at 38400,
				// or retries the same port at the lower rate.
				tmpILoopForResult = m_intSearchPort;
				if (tmpILoopForResult >= MAX_COM_PORT)
				{
					if(blnMaxBaud)
					{
						f_UpdateSearchingTextCall("");
						f_SearchStopCall();
						m_intSearchPort = INITIAL_COM_PORT;
						f_FormCloseCall();
					}
					else
					{
						f_TimerStartCall();
					}
				}
				else
				{
					if (blnMaxBaud)
					{
						m_strSearchBaud = INITIAL_BAUD;
						m_intSearchPort = tmpILoopForResult+1;
						f_TimerStartCall();
					}
					else
					{
						f_TimerStartCall();
					}
				}
			}
			return;
		}
		// サーチ中のアニメーションの作成、表示
		private void f_UpdateSearchImage()
		{
			// With IMAGE_CHANGE_INTERVAL at 1 the count stays 0 and this holds on every call, so
			// each call shows the next frame, wrapping to frame 0 after the last.
			if(m_intImageChangeIntervalCount + 1 == IMAGE_CHANGE_INTERVAL)
			{
				m_intImageChangeIntervalCount = 0;
				m_intNumOfImages = m_intNumOfImages + 1;
				if (m_intNumOfImages >= imgSearchIcons.Images.Count)
				{
					m_intNumOfImages = 0;
				}
				pbxSearchImage.Image = imgSearchIcons.Images[m_intNumOfImages];
			}
			else
			{
				m_intImageChangeIntervalCount++;
			}
			return;
		}
		// ポート存在チェック
		[return: MarshalAs(UnmanagedType.U1)]
		private bool f_SerialSearch(string strPort)
		{
			// Compares the exact name, such as "COM3", with the names the system reports.
			ArrayList aryPortNames = new ArrayList(System.IO.Ports.SerialPort.GetPortNames());
			return aryPortNames.Contains(strPort);
		}
		// PJ存在チェック
		private unsafe int f_SerialSearch(string strPort, string strBaud, ref string strName)
		{
			int intResult;
			PjControl mngPjControlTemp = null;
			string strBuffer;
			byte[] byPjName = null;
			int intBaud;
			int intTimeOut;
			int intEstablishCommunicationResult;
			
			// Stays SEARCH_NOPORT when the system does not list the port.
			intResult = SEARCH_NOPORT;
			
			if (f_SerialSearch(strPort))
			{
				if(m_mngTemp == null)
				{
					m_mngTemp = new PjManager();
				}
				
				byPjName = new byte[50];
				// A nonzero Connect result counts as no device at this rate.
				if(m_mngTemp.Connect((byte) 0, DeviceType.RS232C_DEV, strPort, strBaud, true, ref mngPjControlTemp, true) == 0)
				{
					// The first exchange gets more time at lower rates: 38400 gives 1000 ms, 19200
					// gives 1300, 9600 gives 1500 and 4800 gives 2000; any other rate gives 0.
					intBaud = int.Parse(strBaud);
					if (intBaud > 19200)
					{
						if (intBaud == 38400)
						{
							intTimeOut = 1000;
						}
						else
						{
							intTimeOut = 0;
						}
					}
					else
					{
						if (intBaud == 9600)
						{
							intTimeOut = 1500;
						}
						else
						{
							if (intBaud == 19200)
							{
								intTimeOut = 1300;
							}
							else
							{
								if (intBaud != 4800)
								{
									intTimeOut = 0;
								}
								else
								{
									intTimeOut = 2000;
								}
							}
						}
					}
					intEstablishCommunicationResult = mngPjControlTemp.GetProjectorInformation(null, null, null, null, null, null, null, null, (int) intTimeOut);
					// A failed first exchange disconnects unless the result is -101, which keeps
					// the link open so the checks below still run.
					if (intEstablishCommunicationResult != 0)
					{
						if (intEstablishCommunicationResult != -101)
						{
							mngPjControlTemp.Disconnect();
						}
					}
					
					if (mngPjControlTemp.IsConnected)
					{
						// The 50-byte name is decoded as Shift_JIS and cut at its first NUL, so
						// zero padding after the name is dropped.
						if(mngPjControlTemp.GetProjectorName(ref byPjName, 1000)==0)
						{
							strBuffer=Encoding.GetEncoding("shift_jis").GetString(byPjName);
							strName=strBuffer;
							if (strBuffer.IndexOf('\0') >=0)
							{
								strName = strName.Substring(0, strName.IndexOf('\0'));
							}
							intResult = SEARCH_NOERROR;
						}
						else
						{
							// If the name read fails, the device still counts as found with an
							// empty name, unless GetRunningStatus returns -21.
							if (mngPjControlTemp.GetRunningStatus(null, null, null, null, 1000) != -21)
							{
								strName = "";
								intResult = SEARCH_NOERROR;
							}
							else
							{
								intResult = SEARCH_NOPJ;
							}
						}
						mngPjControlTemp.Disconnect();
						if(mngPjControlTemp != null)
						{
							((IDisposable)mngPjControlTemp).Dispose();
						}
					}
					else
					{
						intResult = SEARCH_NOPJ;
					}
				}
				else
				{
					intResult = SEARCH_NOPJ;
				}
			}
			
			return intResult;
		}
		// サーチ結果の追加
		private void f_AddList(string strPort, string strName)
		{
			// The two subitems fill the two columns set up by f_FormatList: port first, then name.
			string[] subReplaceStrings1=new string[2];
			subReplaceStrings1[0]=strPort;
			subReplaceStrings1[1]=strName;
			ListViewItem item = new ListViewItem(subReplaceStrings1);
			lsvResult.Items.Add(item);
			return;
		}
		// リストの整形
		private void f_FormatList()
		{
			// Clearing first keeps the columns from doubling if this runs again.
			lsvResult.Columns.Clear();
			lsvResult.Columns.Add(m_Resources.GetString((string) "AutoSearchSerialPortListColumnPort"), 130, HorizontalAlignment.Left);
			lsvResult.Columns.Add(m_Resources.GetString((string) "AutoSearchSerialPortListColumnPjName"), 130, HorizontalAlignment.Left);
			return;
		}
		// リストのクリア
		private void f_ClearList()
		{
			lsvResult.Items.Clear();
		}
		// フォームでのキーダウン
		private void f_FormKeyDown(object sender, KeyEventArgs e)
		{
			// Every control's KeyDown comes here; Close goes through FormClosing, so Escape during
			// a search stops it rather than closing the form at once.
			if (e.KeyCode == Keys.Escape)
			{
				// ESCキーでフォームを閉じる
				this.Close();
			}
			return;
		}
	}
}
