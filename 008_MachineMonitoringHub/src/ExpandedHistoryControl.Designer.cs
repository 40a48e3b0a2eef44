namespace MachineMonitoringHub
{
    partial class ExpandedHistoryControl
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
            this.components = new System.ComponentModel.Container();
            this.history_log_read_timer = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.searchComboBox = new System.Windows.Forms.ComboBox();
            this.searchIcon = new System.Windows.Forms.PictureBox();
            this.logLabel = new System.Windows.Forms.Label();
            this.historyBottomButton = new CS_Common_Controls.CustomButton();
            this.historyTopButton = new CS_Common_Controls.CustomButton();
            this.backButton = new CS_Common_Controls.CustomButton();
            this.historyDownButton = new CS_Common_Controls.CustomButton();
            this.historyUpButton = new CS_Common_Controls.CustomButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // history_log_read_timer
            // 
            this.history_log_read_timer.Enabled = true;
            this.history_log_read_timer.Interval = 200;
            this.history_log_read_timer.Tick += new System.EventHandler(this.history_log_read_timer_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))));
            this.panel1.Controls.Add(this.searchComboBox);
            this.panel1.Controls.Add(this.searchIcon);
            this.panel1.Location = new System.Drawing.Point(16, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(848, 53);
            this.panel1.TabIndex = 35;
            // 
            // searchComboBox
            // 
            this.searchComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(81)))), ((int)(((byte)(92)))));
            this.searchComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.searchComboBox.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchComboBox.ForeColor = System.Drawing.Color.White;
            this.searchComboBox.FormattingEnabled = true;
            this.searchComboBox.Location = new System.Drawing.Point(39, 12);
            this.searchComboBox.Name = "searchComboBox";
            this.searchComboBox.Size = new System.Drawing.Size(284, 26);
            this.searchComboBox.TabIndex = 2;
            this.searchComboBox.SelectedIndexChanged += new System.EventHandler(this.searchComboBox_SelectedIndexChanged);
            // 
            // searchIcon
            // 
            this.searchIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(81)))), ((int)(((byte)(92)))));
            this.searchIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.searchIcon.Image = global::MachineMonitoringHub.Properties.Resources.Find_Icon;
            this.searchIcon.Location = new System.Drawing.Point(11, 12);
            this.searchIcon.Name = "searchIcon";
            this.searchIcon.Size = new System.Drawing.Size(28, 26);
            this.searchIcon.TabIndex = 1;
            this.searchIcon.TabStop = false;
            // 
            // logLabel
            // 
            this.logLabel.AutoSize = true;
            this.logLabel.Font = new System.Drawing.Font("Open Sans", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(155)))), ((int)(((byte)(155)))));
            this.logLabel.Location = new System.Drawing.Point(69, 16);
            this.logLabel.Name = "logLabel";
            this.logLabel.Size = new System.Drawing.Size(139, 33);
            this.logLabel.TabIndex = 36;
            this.logLabel.Text = "History Log";
            // 
            // historyBottomButton
            // 
            this.historyBottomButton.BackColor = System.Drawing.Color.Transparent;
            this.historyBottomButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.bottom_arrow;
            this.historyBottomButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.historyBottomButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.historyBottomButton.FlatAppearance.BorderSize = 0;
            this.historyBottomButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.historyBottomButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.historyBottomButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.historyBottomButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.historyBottomButton.ForeColor = System.Drawing.Color.White;
            this.historyBottomButton.Location = new System.Drawing.Point(798, 577);
            this.historyBottomButton.Name = "historyBottomButton";
            this.historyBottomButton.Selected = false;
            this.historyBottomButton.Size = new System.Drawing.Size(43, 37);
            this.historyBottomButton.TabIndex = 34;
            this.historyBottomButton.UseVisualStyleBackColor = false;
            this.historyBottomButton.Click += new System.EventHandler(this.historyBottomButton_Click);
            // 
            // historyTopButton
            // 
            this.historyTopButton.BackColor = System.Drawing.Color.Transparent;
            this.historyTopButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.top_arrow;
            this.historyTopButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.historyTopButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.historyTopButton.FlatAppearance.BorderSize = 0;
            this.historyTopButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.historyTopButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.historyTopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.historyTopButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.historyTopButton.ForeColor = System.Drawing.Color.White;
            this.historyTopButton.Location = new System.Drawing.Point(798, 148);
            this.historyTopButton.Name = "historyTopButton";
            this.historyTopButton.Selected = false;
            this.historyTopButton.Size = new System.Drawing.Size(43, 37);
            this.historyTopButton.TabIndex = 33;
            this.historyTopButton.UseVisualStyleBackColor = false;
            this.historyTopButton.Click += new System.EventHandler(this.historyTopButton_Click);
            // 
            // backButton
            // 
            this.backButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.backButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.backButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.backButton.FlatAppearance.BorderSize = 0;
            this.backButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.backButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.backButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.backButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backButton.ForeColor = System.Drawing.Color.White;
            this.backButton.Image = global::MachineMonitoringHub.Properties.Resources.Breadcrumb_Home;
            this.backButton.Location = new System.Drawing.Point(3, 15);
            this.backButton.Name = "backButton";
            this.backButton.Selected = false;
            this.backButton.Size = new System.Drawing.Size(60, 40);
            this.backButton.TabIndex = 32;
            this.backButton.UseVisualStyleBackColor = false;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // historyDownButton
            // 
            this.historyDownButton.BackColor = System.Drawing.Color.Transparent;
            this.historyDownButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.down_arrow;
            this.historyDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.historyDownButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.historyDownButton.FlatAppearance.BorderSize = 0;
            this.historyDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.historyDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.historyDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.historyDownButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.historyDownButton.ForeColor = System.Drawing.Color.White;
            this.historyDownButton.Location = new System.Drawing.Point(798, 523);
            this.historyDownButton.Name = "historyDownButton";
            this.historyDownButton.Selected = false;
            this.historyDownButton.Size = new System.Drawing.Size(43, 37);
            this.historyDownButton.TabIndex = 31;
            this.historyDownButton.UseVisualStyleBackColor = false;
            this.historyDownButton.Click += new System.EventHandler(this.historyDownButton_Click);
            // 
            // historyUpButton
            // 
            this.historyUpButton.BackColor = System.Drawing.Color.Transparent;
            this.historyUpButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.up_arrow;
            this.historyUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.historyUpButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.historyUpButton.FlatAppearance.BorderSize = 0;
            this.historyUpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.historyUpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.historyUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.historyUpButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.historyUpButton.ForeColor = System.Drawing.Color.White;
            this.historyUpButton.Location = new System.Drawing.Point(798, 195);
            this.historyUpButton.Name = "historyUpButton";
            this.historyUpButton.Selected = false;
            this.historyUpButton.Size = new System.Drawing.Size(43, 37);
            this.historyUpButton.TabIndex = 30;
            this.historyUpButton.UseVisualStyleBackColor = false;
            this.historyUpButton.Click += new System.EventHandler(this.historyUpButton_Click);
            // 
            // ExpandedHistoryControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(46)))), ((int)(((byte)(53)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.logLabel);
            this.Controls.Add(this.historyBottomButton);
            this.Controls.Add(this.historyTopButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.historyDownButton);
            this.Controls.Add(this.historyUpButton);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "ExpandedHistoryControl";
            this.Size = new System.Drawing.Size(871, 630);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ExpandedHistoryControl_Paint);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CS_Common_Controls.CustomButton historyUpButton;
        private CS_Common_Controls.CustomButton historyDownButton;
        private CS_Common_Controls.CustomButton backButton;
        private CS_Common_Controls.CustomButton historyTopButton;
        private CS_Common_Controls.CustomButton historyBottomButton;
        private System.Windows.Forms.Timer history_log_read_timer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label logLabel;
        private System.Windows.Forms.PictureBox searchIcon;
        private System.Windows.Forms.ComboBox searchComboBox;
    }
}
