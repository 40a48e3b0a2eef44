using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    public partial class MiniView : UserControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components created by the designer are disposed here. The child control is
            // released through base.Dispose as part of Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusControl1 = new MachineMonitoringHub.StatusControl();
            this.SuspendLayout();
            // 
            // statusControl1
            // 
            this.statusControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(109)))), ((int)(((byte)(124)))));
            this.statusControl1.Location = new System.Drawing.Point(0, 0);
            this.statusControl1.Name = "statusControl1";
            this.statusControl1.Size = new System.Drawing.Size(508, 242);
            this.statusControl1.TabIndex = 0;
            
            // 
            // MiniView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(109)))), ((int)(((byte)(124)))));
            this.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.miniviewBackground;
            this.Controls.Add(this.statusControl1);
            this.DoubleBuffered = true;
            this.Name = "MiniView";
            this.Size = new System.Drawing.Size(508, 242);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// This field is public so the host can reach the status control directly as well as
        /// through the forwarded events.
        /// </summary>
        public StatusControl statusControl1;
    }
}
