/*
 * Shows a small fixed dialog that first says the test is being sent. It polls every 250 ms until
 * the wrapper reports that the test send has completed, then replaces the text with the result
 * message. OK closes the dialog at any time. The timer stops once the result is shown and is
 * disposed with the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>Waits for the service to finish the test alert and shows its result.</summary>
    public class StatusInfoDlg : Form
    {
        private readonly Label statusLabel = new Label { Text = Properties.Resources.AlertsPanelSendingTestStr, Location = new Point(12, 12), Size = new Size(360, 60) };
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and can set the label
        /// directly.
        /// </summary>
        private readonly Timer pollTimer = new Timer { Interval = 250 };

        public StatusInfoDlg()
        {
            Text = Properties.Resources.HeadePulseStr;
            ClientSize = new Size(384, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var okButton = new Button { Text = Properties.Resources.OKStr, DialogResult = DialogResult.OK, Location = new Point(297, 85) };
            Controls.Add(statusLabel);
            Controls.Add(okButton);
            AcceptButton = okButton;
            pollTimer.Tick += pollTimer_Tick;
            pollTimer.Start();
        }

        private void pollTimer_Tick(object sender, EventArgs e)
        {
            // Until the flag turns true, each tick does nothing and the "sending" text stays.
            if (DataCollectionWrapperInterface.TestSendCompleted)
            {
                pollTimer.Stop();
                statusLabel.Text = DataCollectionWrapperInterface.TestSendResultMsg;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in Controls, so the form would not dispose it; it is disposed here.
            if (disposing) pollTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
