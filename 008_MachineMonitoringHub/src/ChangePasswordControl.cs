/*
 * Builds a small form in code: three masked password boxes with labels, a message label, and OK
 * and Cancel buttons placed below the rows. OK checks the current box against
 * SettingsManager.Settings.Advanced.Password, then checks that the two new boxes agree. On the
 * first failed check it only shows a message and leaves the page open. On success it writes the
 * new password into the shared settings object and raises OnPasswordChange. Cancel raises the same
 * event without touching the settings. Call reset_control before showing the page again so that no
 * earlier input or message remains.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Changes the application password kept in the advanced settings: the current password
    /// must match and the new one must be typed twice. OnPasswordChange closes the page, after
    /// a change or on cancel.
    /// </summary>
    public class ChangePasswordControl : UserControl
    {
        public event EventHandler OnPasswordChange;

        private readonly TextBox currentBox = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox newBox = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox confirmBox = new TextBox { UseSystemPasswordChar = true };
        private readonly Label messageLabel = new Label { ForeColor = Color.White, AutoSize = true };

        public ChangePasswordControl()
        {
            // Rows sit 35 px apart from y = 20, so after three rows y is 125: the message goes at
            // 125 and the buttons at 155.
            int y = 20;
            foreach (var row in new[] { Tuple.Create(Properties.Resources.AdvancedCurrentPasswordStr, currentBox), Tuple.Create(Properties.Resources.AdvancedNewPasswordStr, newBox), Tuple.Create(Properties.Resources.AdvancedConfirmPasswordStr, confirmBox) })
            {
                Controls.Add(new Label { Text = row.Item1, ForeColor = Color.White, Location = new Point(20, y + 3), AutoSize = true });
                row.Item2.Location = new Point(160, y);
                row.Item2.Width = 180;
                Controls.Add(row.Item2);
                y += 35;
            }
            messageLabel.Location = new Point(20, y);
            Controls.Add(messageLabel);
            var okButton = new Button { Text = Properties.Resources.OKStr, ForeColor = Color.White, Location = new Point(160, y + 30) };
            var cancelButton = new Button { Text = Properties.Resources.CancelStr, ForeColor = Color.White, Location = new Point(250, y + 30) };
            okButton.Click += okButton_Click;
            cancelButton.Click += (s, e) => OnPasswordChange?.Invoke(this, e);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }

        public void reset_control()
        {
            // A chained assignment empties all three boxes and the message in one statement.
            currentBox.Text = newBox.Text = confirmBox.Text = messageLabel.Text = "";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Plain string equality, so the comparison is case-sensitive and exact.
            if (currentBox.Text != SettingsManager.Settings.Advanced.Password)
            {
                messageLabel.Text = Properties.Resources.AdvancedPasswordWrongStr;
            }
            else if (newBox.Text != confirmBox.Text)
            {
                messageLabel.Text = Properties.Resources.AdvancedPasswordsDifferStr;
            }
            else
            {
                // This assigns straight into the shared settings object; nothing in this control
                // saves it.
                SettingsManager.Settings.Advanced.Password = newBox.Text;
                OnPasswordChange?.Invoke(this, e);
            }
        }
    }
}
