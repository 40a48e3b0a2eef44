namespace MachineMonitoringHub
{
    partial class DashBoardControl
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DashBoardControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.DoubleBuffered = true;
            this.Name = "DashBoardControl";
            this.Size = new System.Drawing.Size(162, 172);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashBoardControl_Paint);
            this.MouseEnter += new System.EventHandler(this.DashBoardControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.DashBoardControl_MouseLeave);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
