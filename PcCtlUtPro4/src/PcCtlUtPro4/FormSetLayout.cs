/*
 * A modal dialog where the user picks a horizontal and a vertical count, each in a spin box
 * limited to 1 through 10 that starts at 3. The caller may seed both values from a Size, shows the
 * dialog, and after OK reads the choice back with GetLayout. Both spin boxes share one
 * ValueChanged handler. After the form is built, one TextChanged handler on their inner controls
 * writes the current value to debug output.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace PcCtlUtPro4
{
	public class FormSetLayout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblHorizon;
		private System.Windows.Forms.Label lblVertical;
		private System.Windows.Forms.NumericUpDown numericUpDownVertical;
		private System.Windows.Forms.NumericUpDown numericUpDownHorizon;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormSetLayout()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			bool initialized = false;
			try{
				InitializeComponent();
				f_InitNumericUpDown();
				initialized = true;
			}finally{
				if( !initialized ){
					// If designer setup or handler wiring throws, the partly built form is
					// disposed before the exception leaves the constructor.
					base.Dispose( true );
				}
			}
		}

		public FormSetLayout( System.Drawing.Size size )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			bool initialized = false;
			try{
				InitializeComponent();
				
				int w;
				w = size.Width;
				decimal dW = decimal.Parse( w.ToString() );
				// Width goes to the horizontal box and height to the vertical one. A value outside
				// 1 to 10 makes the NumericUpDown setter throw, and the finally block then
				// disposes the form.
				numericUpDownHorizon.Value = dW;

				int h;
				h = size.Height;
				decimal dH = decimal.Parse( h.ToString() );
				numericUpDownVertical.Value = dH;
				
				// Wiring runs after the values are set, so those assignments do not reach the
				// debug handler.
				f_InitNumericUpDown();
				initialized = true;
			}finally{
				if( !initialized ){
					base.Dispose( true );
				}
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetLayout));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblHorizon = new System.Windows.Forms.Label();
			this.lblVertical = new System.Windows.Forms.Label();
			this.numericUpDownVertical = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownHorizon = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVertical)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHorizon)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblHorizon
			// 
			this.lblHorizon.AccessibleDescription = null;
			this.lblHorizon.AccessibleName = null;
			resources.ApplyResources(this.lblHorizon, "lblHorizon");
			this.lblHorizon.Font = null;
			this.lblHorizon.Name = "lblHorizon";
			// 
			// lblVertical
			// 
			this.lblVertical.AccessibleDescription = null;
			this.lblVertical.AccessibleName = null;
			resources.ApplyResources(this.lblVertical, "lblVertical");
			this.lblVertical.Font = null;
			this.lblVertical.Name = "lblVertical";
			// 
			// numericUpDownVertical
			// 
			this.numericUpDownVertical.AccessibleDescription = null;
			this.numericUpDownVertical.AccessibleName = null;
			resources.ApplyResources(this.numericUpDownVertical, "numericUpDownVertical");
			this.numericUpDownVertical.Font = null;
			this.numericUpDownVertical.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDownVertical.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownVertical.Name = "numericUpDownVertical";
			this.numericUpDownVertical.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericUpDownVertical.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// numericUpDownHorizon
			// 
			this.numericUpDownHorizon.AccessibleDescription = null;
			this.numericUpDownHorizon.AccessibleName = null;
			resources.ApplyResources(this.numericUpDownHorizon, "numericUpDownHorizon");
			this.numericUpDownHorizon.Font = null;
			this.numericUpDownHorizon.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDownHorizon.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownHorizon.Name = "numericUpDownHorizon";
			this.numericUpDownHorizon.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericUpDownHorizon.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// FormSetLayout
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.numericUpDownHorizon);
			this.Controls.Add(this.numericUpDownVertical);
			this.Controls.Add(this.lblVertical);
			this.Controls.Add(this.lblHorizon);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetLayout";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVertical)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHorizon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			const int MAX = 10;
			const int MIN = 1;
			const int ZERO = 0;
			
			// The OK result is set first. Then the same wrap rule as numericUpDown_ValueChanged is
			// applied to both boxes, and the form closes.
			DialogResult = DialogResult.OK;
			if( numericUpDownHorizon.Value > (decimal)MAX ){
				numericUpDownHorizon.Value = (decimal)MIN;
			}
			if( numericUpDownHorizon.Value < (decimal)ZERO ){
				numericUpDownHorizon.Value = (decimal)MAX;
			}
			if( numericUpDownVertical.Value > (decimal)MAX ){
				numericUpDownVertical.Value = (decimal)MIN;
			}
			if( numericUpDownVertical.Value < (decimal)ZERO ){
				numericUpDownVertical.Value = (decimal)MAX;
			}
			Close();		
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();		
		}

		private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			const int MAX = 10;
			const int MIN = 1;
			const int ZERO = 0;
			
			NumericUpDown nud = (NumericUpDown)sender; 
			// Wrap rule: a value above 10 becomes 1, and a value below 0 becomes 10.
			if( nud.Value > (decimal)MAX ){
				nud.Value = (decimal)MIN;
			}
			if( nud.Value < (decimal)ZERO ){
				nud.Value = (decimal)MAX;
			}
		}


		private void numericUpDown_TextChanged(object sender, EventArgs e)
		{
			NumericUpDown nud = null;
			// The sender is an inner child control, so Contains tells which spin box it belongs
			// to.
			if(numericUpDownHorizon.Contains ( (Control)sender ) ){
				nud = numericUpDownHorizon;
			}
			if( numericUpDownVertical.Contains( (Control)sender ) ){
				nud = numericUpDownVertical;
			}
			System.Diagnostics.Debug.Print( "{0}", nud.Value );
		}

		private void f_InitNumericUpDown(){
			EventHandler txtC = new EventHandler( numericUpDown_TextChanged );
			// Child controls exist only after InitializeComponent, so this must run after it. One
			// shared delegate is attached to every child of both boxes.
			foreach( Control ctrl in numericUpDownHorizon.Controls ){
				ctrl.TextChanged += txtC;
			}
						
			foreach( Control ctrl in numericUpDownVertical.Controls ){
				ctrl.TextChanged += txtC;
			}			
		}
		
		public Size GetLayout(){
			Size ret;
			ret = new Size();
			try{
				// For example, horizontal 4 and vertical 2 give Size(4, 2). On any exception,
				// Size.Empty is returned instead.
				int w = decimal.ToInt32( numericUpDownHorizon.Value );
				int h = decimal.ToInt32( numericUpDownVertical.Value );
				Size sz = new Size( w, h );
				ret = sz;
			}catch(Exception e){
				ret = Size.Empty;
				System.Diagnostics.Debug.WriteLine( e.ToString() );
			}
			return ret;
		}
		

	}
}
