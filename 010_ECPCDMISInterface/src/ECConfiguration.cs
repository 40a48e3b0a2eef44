using System.Windows.Forms;
using CS_PCDMIS_Automation;
using CS_PulseEC_Interface;
using CS_Tools;

namespace EC_PCDMIS_Interface
{
	/// <summary>
	/// Configuration form with no controls yet. Only its size and title are set.
	/// </summary>
	public class ECConfiguration : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

                #region Constructor/Destructor

		public ECConfiguration()
		{
			// Logs the call before the designer code builds the form.
			Log.Global.DevDbg();

			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
                #endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ECConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(678, 432);
			this.Name = "ECConfiguration";
			this.Text = "EC Configuration";
			this.ResumeLayout(false);

		}
#endregion
	}
}
