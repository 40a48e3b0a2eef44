using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CS_Common_Controls;

namespace MachineMonitoringHub
{
    partial class BurgerMenu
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
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsLabel = new System.Windows.Forms.Label();
            this.burgerButton = new CS_Common_Controls.CustomButton();
            this.AdvancedSettingsButton = new CS_Common_Controls.CustomButton();
            this.AlertsSettingsButton = new CS_Common_Controls.CustomButton();
            this.SystemSettingsButton = new CS_Common_Controls.CustomButton();
            this.SensorSettingsButton = new CS_Common_Controls.CustomButton();
            this.AboutButton = new CS_Common_Controls.CustomButton();
            this.SuspendLayout();
            // 
            // settingsLabel
            // 
            this.settingsLabel.AutoSize = true;
            this.settingsLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settingsLabel.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settingsLabel.ForeColor = System.Drawing.Color.White;
            this.settingsLabel.Location = new System.Drawing.Point(0, 101);
            this.settingsLabel.Name = "settingsLabel";
            this.settingsLabel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.settingsLabel.Size = new System.Drawing.Size(81, 22);
            this.settingsLabel.TabIndex = 7;
            this.settingsLabel.Text = "Settings";
            // 
            // burgerButton
            // 
            this.burgerButton.BackColor = System.Drawing.Color.Transparent;
            this.burgerButton.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.Burger_menu;
            this.burgerButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.burgerButton.FlatAppearance.BorderSize = 0;
            this.burgerButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.burgerButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.burgerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.burgerButton.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.burgerButton.ForeColor = System.Drawing.Color.White;
            this.burgerButton.Location = new System.Drawing.Point(10, 42);
            this.burgerButton.Name = "burgerButton";
            this.burgerButton.Selected = false;
            this.burgerButton.Size = new System.Drawing.Size(30, 30);
            this.burgerButton.TabIndex = 6;
            this.burgerButton.UseVisualStyleBackColor = false;
            this.burgerButton.Click += new System.EventHandler(this.burgerButton_Click);
            // 
            // AdvancedSettingsButton
            // 
            this.AdvancedSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.AdvancedSettingsButton.FlatAppearance.BorderSize = 0;
            this.AdvancedSettingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 111, 147);
            this.AdvancedSettingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(4, 131, 167);
            this.AdvancedSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AdvancedSettingsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvancedSettingsButton.ForeColor = System.Drawing.Color.White;
            this.AdvancedSettingsButton.Location = new System.Drawing.Point(0, 301);
            this.AdvancedSettingsButton.Name = "AdvancedSettingsButton";
            this.AdvancedSettingsButton.Padding = new System.Windows.Forms.Padding(21, 0, 0, 0);
            this.AdvancedSettingsButton.Selected = false;
            this.AdvancedSettingsButton.Size = new System.Drawing.Size(140, 50);
            this.AdvancedSettingsButton.TabIndex = 5;
            this.AdvancedSettingsButton.Text = "Advanced";
            this.AdvancedSettingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AdvancedSettingsButton.UseVisualStyleBackColor = false;
            this.AdvancedSettingsButton.Click += new System.EventHandler(this.AdvancedSettingsButton_Click);
            // 
            // AlertsSettingsButton
            // 
            this.AlertsSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.AlertsSettingsButton.FlatAppearance.BorderSize = 0;
            this.AlertsSettingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 111, 147);
            this.AlertsSettingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(4, 131, 167);
            this.AlertsSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AlertsSettingsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AlertsSettingsButton.ForeColor = System.Drawing.Color.White;
            this.AlertsSettingsButton.Location = new System.Drawing.Point(0, 245);
            this.AlertsSettingsButton.Name = "AlertsSettingsButton";
            this.AlertsSettingsButton.Padding = new System.Windows.Forms.Padding(21, 0, 0, 0);
            this.AlertsSettingsButton.Selected = false;
            this.AlertsSettingsButton.Size = new System.Drawing.Size(140, 50);
            this.AlertsSettingsButton.TabIndex = 4;
            this.AlertsSettingsButton.Text = "Alerts";
            this.AlertsSettingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlertsSettingsButton.UseVisualStyleBackColor = false;
            this.AlertsSettingsButton.Click += new System.EventHandler(this.AlertsSettingsButton_Click);
            // 
            // SystemSettingsButton
            // 
            this.SystemSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.SystemSettingsButton.FlatAppearance.BorderSize = 0;
            this.SystemSettingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 111, 147);
            this.SystemSettingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(4, 131, 167);
            this.SystemSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SystemSettingsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SystemSettingsButton.ForeColor = System.Drawing.Color.White;
            this.SystemSettingsButton.Location = new System.Drawing.Point(0, 189);
            this.SystemSettingsButton.Name = "SystemSettingsButton";
            this.SystemSettingsButton.Padding = new System.Windows.Forms.Padding(21, 0, 0, 0);
            this.SystemSettingsButton.Selected = false;
            this.SystemSettingsButton.Size = new System.Drawing.Size(140, 50);
            this.SystemSettingsButton.TabIndex = 3;
            this.SystemSettingsButton.Text = "System";
            this.SystemSettingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SystemSettingsButton.UseVisualStyleBackColor = false;
            this.SystemSettingsButton.Click += new System.EventHandler(this.SystemSettingsButton_Click);
            // 
            // SensorSettingsButton
            // 
            this.SensorSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.SensorSettingsButton.FlatAppearance.BorderSize = 0;
            this.SensorSettingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 111, 147);
            this.SensorSettingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(4, 131, 167);
            this.SensorSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SensorSettingsButton.Font = new System.Drawing.Font("Open Sans", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorSettingsButton.ForeColor = System.Drawing.Color.White;
            this.SensorSettingsButton.Location = new System.Drawing.Point(0, 133);
            this.SensorSettingsButton.Name = "SensorSettingsButton";
            this.SensorSettingsButton.Padding = new System.Windows.Forms.Padding(21, 0, 0, 0);
            this.SensorSettingsButton.Selected = false;
            this.SensorSettingsButton.Size = new System.Drawing.Size(140, 50);
            this.SensorSettingsButton.TabIndex = 2;
            this.SensorSettingsButton.Text = "Sensors";
            this.SensorSettingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SensorSettingsButton.UseVisualStyleBackColor = false;
            this.SensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButton_Click);
            // 
            // AboutButton
            // 
            this.AboutButton.BackColor = System.Drawing.Color.Transparent;
            this.AboutButton.FlatAppearance.BorderSize = 0;
            this.AboutButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 111, 147);
            this.AboutButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(4, 131, 167);
            this.AboutButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AboutButton.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AboutButton.ForeColor = System.Drawing.Color.White;
            this.AboutButton.Location = new System.Drawing.Point(0, 359);
            this.AboutButton.Name = "AboutButton";
            this.AboutButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.AboutButton.Selected = false;
            this.AboutButton.Size = new System.Drawing.Size(140, 50);
            this.AboutButton.TabIndex = 1;
            this.AboutButton.Text = "About";
            this.AboutButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AboutButton.UseVisualStyleBackColor = false;
            this.AboutButton.Click += new System.EventHandler(this.AboutButton_Click);
            // 
            // BurgerMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(24, 151, 187);
            this.BackgroundImage = global::MachineMonitoringHub.Properties.Resources.burgerBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.settingsLabel);
            this.Controls.Add(this.burgerButton);
            this.Controls.Add(this.AdvancedSettingsButton);
            this.Controls.Add(this.AlertsSettingsButton);
            this.Controls.Add(this.SystemSettingsButton);
            this.Controls.Add(this.SensorSettingsButton);
            this.Controls.Add(this.AboutButton);
            this.Name = "BurgerMenu";
            this.Size = new System.Drawing.Size(140, 592);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BurgerMenu_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Component Variables
        private CustomButton currentMenuButton;
        private CustomButton AboutButton;
        private CustomButton SensorSettingsButton;
        private CustomButton SystemSettingsButton;
        private CustomButton AlertsSettingsButton;
        private CustomButton AdvancedSettingsButton;
        private CustomButton burgerButton;
        private Label settingsLabel;
        #endregion
    }
}
