using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		//event close
		public delegate void CloseEventDelegate();
		/// <summary>
		/// Raised when the Help button is clicked; the owner subscribes to show its own revision
		/// help.
		/// </summary>
		public event CloseEventDelegate OnShowHelpRevision;

		private System.Windows.Forms.PictureBox picAppIcon;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Button btnOK;
		internal System.Windows.Forms.Label lblLine;
		internal System.Windows.Forms.Button cmdHelp;
		internal System.Windows.Forms.Label lblProfileVer;
		internal System.Windows.Forms.Label lblHelp;
		internal System.Windows.Forms.Label lblProfile;
		internal System.Windows.Forms.Label lblAppVer;
		internal System.Windows.Forms.Label lblApp;
		internal System.Windows.Forms.Label lblSetupVer;
		internal System.Windows.Forms.Label lblSetup;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			/////////////////////
			// リソース取得クラスの生成
			/////////////////////
			//Control for resource access is generated
			bool bCreated = false;
			// If InitializeComponent or the resource accessor throws, bCreated stays false and the
			// finally block frees the form before the exception propagates.
			try
			{
				//-------------------------------
				//Designer support
				InitializeComponent();

				//-------------------------------
				m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res","PcCtlUtPro4");
				bCreated = true;
			}
			finally
			{
				// If it defeats, it's end with an error.
				if(!bCreated)
				{
					// Calls the base Dispose directly, skipping this class's override, since
					// m_Resources was never assigned.
					base.Dispose(true);
				}
			}
		
		}

		protected void raise_OnShowHelpRevision()
		{
			// Copying the event to a local means a handler removed after the null check cannot
			// cause a null call.
			CloseEventDelegate handler = OnShowHelpRevision;
			if(handler != null)
			{
				handler();
			}
		}
		
		/// <summary>
		/// Appended after a space to the setup version in the load handler, unchanged.
		/// </summary>
		public string ProfileExtraVersion
		{
			set{m_ProfileExtraver = value;}
			get{return m_ProfileExtraver;}
		}

		/// <summary>
		/// Trimmed to its first two parts for display, e.g. "2.03.1" shows as "2.03".
		/// </summary>
		public string ProfileVersion
		{
			set{m_Profilever = value;}
			get{return m_Profilever;}
		}
		
		public string CopyrightYear
		{
			set{m_CopyrightYear = value;}
			get{return m_CopyrightYear;}
		}

		//リソースクラス
		private CommonLib.CResourceAccess m_Resources = null;

		private string m_ProfileExtraver;
		private string m_Profilever;
		private string m_CopyrightYear;

		/// <summary>
		/// Clean up all used resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{	
				// The finally block still runs the base disposal if freeing the accessor or
				// components throws, and the return avoids a second base call.
				try
				{
					//リソースクラスの破棄
					if(m_Resources!=null)
					{
						((IDisposable) m_Resources).Dispose();
					}

					if(components!=null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}

			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
        /// Required for Windows Form Designer support
        //////////////////////////////////
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
			this.picAppIcon = new System.Windows.Forms.PictureBox();
			this.lblSetupVer = new System.Windows.Forms.Label();
			this.lblSetup = new System.Windows.Forms.Label();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.lblProfileVer = new System.Windows.Forms.Label();
			this.lblHelp = new System.Windows.Forms.Label();
			this.lblProfile = new System.Windows.Forms.Label();
			this.lblAppVer = new System.Windows.Forms.Label();
			this.lblApp = new System.Windows.Forms.Label();
			this.lblLine = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.lblProductName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// picAppIcon
			// 
			resources.ApplyResources(this.picAppIcon, "picAppIcon");
			this.picAppIcon.InitialImage = null;
			this.picAppIcon.Name = "picAppIcon";
			this.picAppIcon.TabStop = false;
			// 
			// lblSetupVer
			// 
			resources.ApplyResources(this.lblSetupVer, "lblSetupVer");
			this.lblSetupVer.Name = "lblSetupVer";
			// 
			// lblSetup
			// 
			resources.ApplyResources(this.lblSetup, "lblSetup");
			this.lblSetup.Name = "lblSetup";
			// 
			// cmdHelp
			// 
			resources.ApplyResources(this.cmdHelp, "cmdHelp");
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.UseVisualStyleBackColor = true;
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// lblProfileVer
			// 
			resources.ApplyResources(this.lblProfileVer, "lblProfileVer");
			this.lblProfileVer.Name = "lblProfileVer";
			// 
			// lblHelp
			// 
			resources.ApplyResources(this.lblHelp, "lblHelp");
			this.lblHelp.Name = "lblHelp";
			// 
			// lblProfile
			// 
			resources.ApplyResources(this.lblProfile, "lblProfile");
			this.lblProfile.Name = "lblProfile";
			// 
			// lblAppVer
			// 
			resources.ApplyResources(this.lblAppVer, "lblAppVer");
			this.lblAppVer.Name = "lblAppVer";
			// 
			// lblApp
			// 
			resources.ApplyResources(this.lblApp, "lblApp");
			this.lblApp.Name = "lblApp";
			// 
			// lblLine
			// 
			this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblLine, "lblLine");
			this.lblLine.Name = "lblLine";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblCopyright
			// 
			resources.ApplyResources(this.lblCopyright, "lblCopyright");
			this.lblCopyright.Name = "lblCopyright";
			// 
			// lblProductName
			// 
			resources.ApplyResources(this.lblProductName, "lblProductName");
			this.lblProductName.Name = "lblProductName";
			// 
			// About
			// 
			resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOK;
			this.Controls.Add(this.lblSetupVer);
			this.Controls.Add(this.lblSetup);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.lblProfileVer);
			this.Controls.Add(this.lblHelp);
			this.Controls.Add(this.lblProfile);
			this.Controls.Add(this.lblAppVer);
			this.Controls.Add(this.lblApp);
			this.Controls.Add(this.lblLine);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblProductName);
			this.Controls.Add(this.picAppIcon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.About_Load);
			((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
        //****************************************************************
        //********** Event handler setting processing of the form ***
        //****************************************************************
		private void About_Load(object sender, System.EventArgs e)
		{
			//表示するタイトルを取得
			
			System.Reflection.Assembly oMyAssembly;
			string strProductName = null;
			string strCopyright = null;
			string strAppVer = null;
			
			// Attributes come from the process's entry executable, not necessarily the assembly
			// that holds this form.
			oMyAssembly	= System.Reflection.Assembly.GetEntryAssembly();//エントリーポイントのAssemblyを取得
			
			//アセンブリの識別情報を文字列に代入する。

			Object[] objLComp;
			//Company
			objLComp = oMyAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute),false);
			if(objLComp !=null &&objLComp.Length>0)
			{
				// The company is only written to debug output and is never displayed.
				string strCompany;
				strCompany = ((AssemblyCompanyAttribute)objLComp[0]).Company;				
				Debug.Print("Company : " + strCompany);
			}
			Object[] objLCopyrights;
			//Copyrights
			objLCopyrights = oMyAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute),false);
			if(objLCopyrights !=null &&objLCopyrights.Length>0)
			{
				strCopyright = ((AssemblyCopyrightAttribute)objLCopyrights[0]).Copyright;
				Debug.Print("Copyright : " + strCopyright);
			}
			Object[] objLProduct;
			//ProductName
			objLProduct = oMyAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute),false);
			if(objLProduct !=null &&objLProduct.Length>0)
			{
				strProductName = ((AssemblyProductAttribute)objLProduct[0]).Product;				
				Debug.Print("ProductName : " + strProductName);
			}
			Object[] objLVer;
			//Version
			objLVer = oMyAssembly.GetCustomAttributes(typeof(AssemblyVersionAttribute),false);
			if(objLVer !=null &&objLVer.Length>0)
			{
				strAppVer = ((AssemblyVersionAttribute)objLVer[0]).Version;				
				Debug.Print("Version : " + strAppVer);
			}


			//Display of the character string
			this.Text = string.Format(m_Resources.GetString("AboutWindowTitle"),strProductName);
			// If the assembly has no product attribute, strProductName stays null and the label is
			// empty.
			this.lblProductName.Text = strProductName;
			//Copyright year and copyright it display of month day.
			if(m_CopyrightYear!="")
			{
				strCopyright = m_Resources.GetString("CopyrightYear").Replace("%1",m_CopyrightYear);
			}
			this.lblCopyright.Text = strCopyright;
			
			//Setup program version
			string strSetup = f_GetSetupVersion();
			// The MSI version is cut to two parts, e.g. "4.10.0023" becomes "4.10". If the lookup
			// returned "", the result is "---".
			this.lblSetupVer.Text = GetVersionString(strSetup) + " " + m_ProfileExtraver;
			//Application
			this.lblAppVer.Text = f_GetVersionString();
			//Profile
			string strProfile = GetVersionString(m_Profilever);
			this.lblProfileVer.Text = strProfile;
		}

		private void About_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}
		//****************************************************************
		//********** ボタンクリック時の処理
		//********** Processing at the time of button click
		//****************************************************************
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// btnOK is also the CancelButton, so Esc closes the dialog through the same path.
			this.Close();
		}

		//****************************************************************
		//********** Function
		//****************************************************************


		/* Function    : f_GetVersionString
		* Description: application version acquisition
		* Return value: character string of version
		*/
		private string f_GetVersionString()
		{
			string[] strArray;
			// The string is split on both '.' and ','.
			strArray = System.Windows.Forms.Application.ProductVersion.Split('.', ',');

			try
			{
				int iMajor = Int32.Parse(strArray[0]);
				int iMinor = Int32.Parse(strArray[1]);
				return String.Format("{0}.{1:D2}",iMajor,iMinor);
			}
			catch (Exception )
			{
			}
			// Reached when there are fewer than two parts or a part is not numeric.
			return "";
		}

		private string f_GetSetupVersion()
		{
			string strSetupVer;
			CommonLib.CGetSetupVersion inst;
			inst = new CommonLib.CGetSetupVersion();
			strSetupVer = inst.GetSetupVersion();
			return strSetupVer;
		}

		private string GetVersionString(string strVer)
		{
			int iIndex;
			// With no second dot, the whole string is kept.
			int slen=strVer.Length;
			
			iIndex = strVer.IndexOf('.');
			if(iIndex>=0)
			{
				int iIndex2; 
				// The second dot is searched for after the first. For "1.20.3" the dots sit at 1
				// and 4, so the result is the substring "1.20".
				iIndex2 = strVer.IndexOf('.',iIndex+1);
				if(iIndex2>=0)
				{
					slen = iIndex2;
				}
			}
			string strVer2 = strVer.Substring(0,slen);
			if(strVer2=="")
			{
				// An empty input or a string starting with '.' leaves nothing before the cut, so
				// "---" is shown instead of a blank label.
				strVer2="---";
			}
			return strVer2;
		}

		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			raise_OnShowHelpRevision();
		}
	}
}
