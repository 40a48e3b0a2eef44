/*
 * A form that shows the global, edge client and PC-DMIS loggers side by side. The constructor
 * builds the controls and then binds each pane to its logger. menuShow can be called from any
 * thread: it reposts itself to the form's thread, then either brings the open window forward or
 * shows it again. The FormClosing handler cancels a user close and hides the form instead, so
 * menuShow can reuse the same instance.
 */
using System;
using System.Windows.Forms;
using CS_Tools;

namespace EC_PCDMIS_Interface
{
	/// <summary>
	/// Shows three live panes, for the global, edge client and PC-DMIS loggers. Closing by the user
	/// only hides the form, so the same instance can be shown again.
	/// </summary>
	public class LogView : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

                #region Constructor/Destructor

		public LogView()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

                        // The pane fields are only created inside InitializeComponent, so they
                        // must be bound after that call; the two zone loggers are looked up by
                        // each library's ZoneId.
                        this.statusControl_GlobalLog.LogHandler = Log.Global;
                        this.statusControl_EC_Log.LogHandler  = Log.Zone(CS_PulseEC_Interface.ECConfig.ZoneId);
                        this.statusControl_PCDMIS_Log.LogHandler = Log.Zone(CS_PCDMIS_Automation.ConfigPcdmis.ZoneId);
		}
                #endregion

		public void menuShow(object sender, EventArgs e)
		{
                        // A disposed form can't be shown again, so any later menu click is
                        // ignored.
                        if (this.IsDisposed)
                                return;

                        // BeginInvoke reposts this same call to the form's thread and returns
                        // without waiting for it.
                        if (this.InvokeRequired)
                        {
                                EventHandler function = new EventHandler(menuShow);
                                this.BeginInvoke(function, new object[] { sender, e });
                                return;
                        }

                        Log.Global.DevDbg("this.IsHandleCreated=" + this.IsHandleCreated.ToString()
				+ " (this.Handle != (IntPtr)0)=" + (this.Handle != (IntPtr)0).ToString());

                        // Reading Handle creates the window handle if it does not exist yet, so
                        // the error branch runs only if that still yields zero.
                        if (this.Handle != (System.IntPtr)0)
                        {
                                // Already on screen: bring it to the front instead of calling Show
                                // again.
                                if (this.Visible)
                                {
                                        this.Activate();
                                        return;
                                }

                                this.Show();
                        }
                        else
                        {
                                Log.Global.DevErr();
                        }
                }

		private void LogView_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Dont really close the form when the user closes it.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			this.Hide();
			e.Cancel = true;
		}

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
			this.statusControl_GlobalLog = new CS_Common_Controls.StatusControl();
			this.statusControl_EC_Log = new CS_Common_Controls.StatusControl();
			this.statusControl_PCDMIS_Log = new CS_Common_Controls.StatusControl();
			this.label_GlobalLog = new System.Windows.Forms.Label();
			this.label_EC_Log = new System.Windows.Forms.Label();
			this.label_PCDMIS_Log = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// statusControl_GlobalLog
			// 
			this.statusControl_GlobalLog.Location = new System.Drawing.Point(12, 49);
			this.statusControl_GlobalLog.MaxConsoleMessages = 200;
			this.statusControl_GlobalLog.Name = "statusControl_GlobalLog";
			this.statusControl_GlobalLog.Size = new System.Drawing.Size(244, 503);
			this.statusControl_GlobalLog.TabIndex = 0;
			// 
			// statusControl_EC_Log
			// 
			this.statusControl_EC_Log.Location = new System.Drawing.Point(262, 49);
			this.statusControl_EC_Log.MaxConsoleMessages = 200;
			this.statusControl_EC_Log.Name = "statusControl_EC_Log";
			this.statusControl_EC_Log.Size = new System.Drawing.Size(269, 503);
			this.statusControl_EC_Log.TabIndex = 1;
			// 
			// statusControl_PCDMIS_Log
			// 
			this.statusControl_PCDMIS_Log.Location = new System.Drawing.Point(538, 49);
			this.statusControl_PCDMIS_Log.MaxConsoleMessages = 200;
			this.statusControl_PCDMIS_Log.Name = "statusControl_PCDMIS_Log";
			this.statusControl_PCDMIS_Log.Size = new System.Drawing.Size(252, 503);
			this.statusControl_PCDMIS_Log.TabIndex = 2;
			// 
			// label_GlobalLog
			// 
			this.label_GlobalLog.AutoSize = true;
			this.label_GlobalLog.Location = new System.Drawing.Point(13, 30);
			this.label_GlobalLog.Name = "label_GlobalLog";
			this.label_GlobalLog.Size = new System.Drawing.Size(37, 13);
			this.label_GlobalLog.TabIndex = 3;
			this.label_GlobalLog.Text = "Global";
			// 
			// label_EC_Log
			// 
			this.label_EC_Log.AutoSize = true;
			this.label_EC_Log.Location = new System.Drawing.Point(263, 30);
			this.label_EC_Log.Name = "label_EC_Log";
			this.label_EC_Log.Size = new System.Drawing.Size(61, 13);
			this.label_EC_Log.TabIndex = 4;
			this.label_EC_Log.Text = "Edge Client";
			// 
			// label_PCDMIS_Log
			// 
			this.label_PCDMIS_Log.AutoSize = true;
			this.label_PCDMIS_Log.Location = new System.Drawing.Point(538, 29);
			this.label_PCDMIS_Log.Name = "label_PCDMIS_Log";
			this.label_PCDMIS_Log.Size = new System.Drawing.Size(51, 13);
			this.label_PCDMIS_Log.TabIndex = 5;
			this.label_PCDMIS_Log.Text = "PC-DMIS";
			// 
			// LogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(802, 564);
			this.Controls.Add(this.label_PCDMIS_Log);
			this.Controls.Add(this.label_EC_Log);
			this.Controls.Add(this.label_GlobalLog);
			this.Controls.Add(this.statusControl_PCDMIS_Log);
			this.Controls.Add(this.statusControl_EC_Log);
			this.Controls.Add(this.statusControl_GlobalLog);
			this.Name = "LogView";
			this.Text = "LogView";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogView_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
#endregion

		private CS_Common_Controls.StatusControl statusControl_GlobalLog;
		private CS_Common_Controls.StatusControl statusControl_EC_Log;
		private CS_Common_Controls.StatusControl statusControl_PCDMIS_Log;
		private System.Windows.Forms.Label label_GlobalLog;
		private System.Windows.Forms.Label label_EC_Log;
		private System.Windows.Forms.Label label_PCDMIS_Log;
	}
}
