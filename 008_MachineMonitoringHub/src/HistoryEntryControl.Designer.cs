namespace MachineMonitoringHub
{
    partial class HistoryEntryControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logLabel = new System.Windows.Forms.Label();
            this.timestampLabel = new System.Windows.Forms.Label();
            this.eventIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.eventIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // logLabel
            // 
            this.logLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.logLabel.ForeColor = System.Drawing.Color.White;
            this.logLabel.Location = new System.Drawing.Point(51, 5);
            this.logLabel.Name = "logLabel";
            this.logLabel.Size = new System.Drawing.Size(265, 24);
            this.logLabel.TabIndex = 0;
            this.logLabel.Text = "Log Label";
            this.logLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.logLabel_MouseClick);
            this.logLabel.MouseEnter += new System.EventHandler(this.logLabel_MouseEnter);
            this.logLabel.MouseLeave += new System.EventHandler(this.logLabel_MouseLeave);
            // 
            // timestampLabel
            // 
            this.timestampLabel.AutoSize = true;
            this.timestampLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timestampLabel.ForeColor = System.Drawing.Color.White;
            this.timestampLabel.Location = new System.Drawing.Point(51, 27);
            this.timestampLabel.Name = "timestampLabel";
            this.timestampLabel.Size = new System.Drawing.Size(113, 16);
            this.timestampLabel.TabIndex = 1;
            this.timestampLabel.Text = "Timestamp Label";
            this.timestampLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.timestampLabel_MouseClick);
            this.timestampLabel.MouseEnter += new System.EventHandler(this.timestampLabel_MouseEnter);
            this.timestampLabel.MouseLeave += new System.EventHandler(this.timestampLabel_MouseLeave);
            // 
            // eventIcon
            // 
            this.eventIcon.Image = global::MachineMonitoringHub.Properties.Resources.Luminance_Critical;
            this.eventIcon.Location = new System.Drawing.Point(7, 6);
            this.eventIcon.Name = "eventIcon";
            this.eventIcon.Size = new System.Drawing.Size(31, 32);
            this.eventIcon.TabIndex = 2;
            this.eventIcon.TabStop = false;
            this.eventIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.eventIcon_MouseClick);
            this.eventIcon.MouseEnter += new System.EventHandler(this.eventIcon_MouseEnter);
            this.eventIcon.MouseLeave += new System.EventHandler(this.eventIcon_MouseLeave);
            // 
            // HistoryEntryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(47)))), ((int)(((byte)(53)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.eventIcon);
            this.Controls.Add(this.timestampLabel);
            this.Controls.Add(this.logLabel);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "HistoryEntryControl";
            this.Size = new System.Drawing.Size(328, 60);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HistoryEntryControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HistoryEntryControl_MouseClick);
            this.MouseEnter += new System.EventHandler(this.HistoryEntryControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.HistoryEntryControl_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.eventIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label logLabel;
        private System.Windows.Forms.Label timestampLabel;
        private System.Windows.Forms.PictureBox eventIcon;
    }
}
