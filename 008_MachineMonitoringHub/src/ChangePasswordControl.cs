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
            int y = 20;
            foreach (var row in new[] { Tuple.Create("Current password", currentBox), Tuple.Create("New password", newBox), Tuple.Create("Confirm password", confirmBox) })
            {
                Controls.Add(new Label { Text = row.Item1, ForeColor = Color.White, Location = new Point(20, y + 3), AutoSize = true });
                row.Item2.Location = new Point(160, y);
                row.Item2.Width = 180;
                Controls.Add(row.Item2);
                y += 35;
            }
            messageLabel.Location = new Point(20, y);
            Controls.Add(messageLabel);
            var okButton = new Button { Text = "OK", ForeColor = Color.White, Location = new Point(160, y + 30) };
            var cancelButton = new Button { Text = "Cancel", ForeColor = Color.White, Location = new Point(250, y + 30) };
            okButton.Click += okButton_Click;
            cancelButton.Click += (s, e) => OnPasswordChange?.Invoke(this, e);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }

        public void reset_control()
        {
            currentBox.Text = newBox.Text = confirmBox.Text = messageLabel.Text = "";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (currentBox.Text != SettingsManager.Settings.Advanced.Password)
            {
                messageLabel.Text = "The current password is wrong.";
            }
            else if (newBox.Text != confirmBox.Text)
            {
                messageLabel.Text = "The new passwords differ.";
            }
            else
            {
                SettingsManager.Settings.Advanced.Password = newBox.Text;
                OnPasswordChange?.Invoke(this, e);
            }
        }
    }
}
