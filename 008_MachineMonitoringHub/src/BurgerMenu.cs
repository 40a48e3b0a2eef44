/*
 * A side menu control that keeps one settings button highlighted and passes each button's click on
 * through a public event. The constructor highlights the sensor button and replaces the designer
 * captions with resource strings. Each settings click handler that has a subscriber first moves
 * the highlight through ButtonClicked, then raises its event. currentMenuButton is the shared
 * state that records which button carries the selected color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CS_Common_Controls;

namespace MachineMonitoringHub
{
    public partial class BurgerMenu : UserControl
    {
        #region Images
        private Image logoImage = Properties.Resources.Hexagon_logo_header;
        #endregion
        #region Colors
        private Color selectedColor = Color.FromArgb(45, 192, 227);
        private Color unselectedColor = Color.FromArgb(24, 151, 187);
        private Pen burgerPen = new Pen(Color.FromArgb(54, 181, 217));
        #endregion

        public BurgerMenu()
        {
            InitializeComponent();

            // A starting button is required because ButtonClicked resets currentMenuButton without
            // a null check, so a null value would fail on the first click.
            currentMenuButton = SensorSettingsButton;
            SensorSettingsButton.BackColor = selectedColor;

            settingsLabel.Text = Properties.Resources.SettingsLabelStr;
            AdvancedSettingsButton.Text = Properties.Resources.SettingsAdvancedButtonStr;
            AlertsSettingsButton.Text = Properties.Resources.SettingsAlertsButtonStr;
            SystemSettingsButton.Text = Properties.Resources.SettingsSystemButtonStr;
            SensorSettingsButton.Text = Properties.Resources.SettingsSensorButtonStr;
            AboutButton.Text = Properties.Resources.SettingsAboutButtonStr;
        }

        public event EventHandler OnBurgerButtonClick;
        /// <summary>
        /// The burger button raises its event without touching the highlight, so it is never the
        /// selected entry.
        /// </summary>
        private void burgerButton_Click(object sender, EventArgs e)
        {
            if (this.OnBurgerButtonClick != null)
            {
                OnBurgerButtonClick(sender, e);
            }
        }

        public event EventHandler OnAboutButtonClick;
        /// <summary>
        /// The highlight moves only when the event has a subscriber; with no subscriber the click
        /// changes nothing.
        /// </summary>
        private void AboutButton_Click(object sender, EventArgs e)
        {
            if (this.OnAboutButtonClick != null)
            {
                ButtonClicked(ref AboutButton);
                OnAboutButtonClick(sender, e);
            }
        }

        public event EventHandler OnSensorButtonClick;
        private void SensorSettingsButton_Click(object sender, EventArgs e)
        {
            if (this.OnSensorButtonClick != null)
            {
                ButtonClicked(ref SensorSettingsButton);
                OnSensorButtonClick(sender, e);
            }
        }

        public event EventHandler OnSystemButtonClick;
        private void SystemSettingsButton_Click(object sender, EventArgs e)
        {
            if (this.OnSystemButtonClick != null)
            {
                ButtonClicked(ref SystemSettingsButton);
                OnSystemButtonClick(sender, e);
            }
        }

        public event EventHandler OnAlertsButtonClick;
        private void AlertsSettingsButton_Click(object sender, EventArgs e)
        {
            if (this.OnAlertsButtonClick != null)
            {
                ButtonClicked(ref AlertsSettingsButton);
                OnAlertsButtonClick(sender, e);
            }
        }

        public event EventHandler OnAdvancedButtonClick;
        private void AdvancedSettingsButton_Click(object sender, EventArgs e)
        {
            if (this.OnAdvancedButtonClick != null)
            {
                ButtonClicked(ref AdvancedSettingsButton);
                OnAdvancedButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Clicking Alerts while Sensors is current sets Sensors back to (24,151,187) and Alerts to
        /// (45,192,227). Clicking the current button resets it and then reselects it, so it stays
        /// highlighted.
        /// </summary>
        private void ButtonClicked(ref CustomButton t_button)
        {
            currentMenuButton.BackColor = unselectedColor;
            currentMenuButton = t_button;
            currentMenuButton.BackColor = selectedColor;
        }

        /// <summary>
        /// The line at y 355 sits in the gap between the Advanced button (ending at 351) and the
        /// About button (starting at 359).
        /// </summary>
        private void BurgerMenu_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(logoImage, 13, 13, 24, 23);
            e.Graphics.DrawLine(burgerPen, 20, 355, 115, 355);
        }
    }
}
