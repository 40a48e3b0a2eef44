/*
 * Button used as a two-state check box drawn entirely from resource images. The Selected setter
 * picks the on or off image, and hovering shows a hover image only while unchecked. Each mouse
 * click flips Selected and then raises CheckChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CS_Common_Controls.Properties;

namespace CS_Common_Controls
{
    public class CustomCheckBox : Button
    {
        private bool _selected;

        public CustomCheckBox()
        {
            InitializeComponent();
            FlatStyle = FlatStyle.Flat;
            ForeColor = Color.White;
            DoubleBuffered = true;

            this.MouseEnter += new System.EventHandler(customButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(customButton_MouseLeave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(customButton_MouseClick);
            this.Refresh();
        }

        #region Properties
        public bool Selected
        {
            get { return _selected; }

            set
            {
                _selected = value;

                if (_selected)
                {
                    BackgroundImage = Resources.CheckBox_on;
                }
                else
                {
                    BackgroundImage = Resources.CheckBox_off;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Skipped while checked so the on image stays visible; leaving resets to the off image
        /// under the same rule.
        /// </summary>
        private void customButton_MouseEnter(object sender, System.EventArgs e)
        {
            if (!Selected)
            {
                BackgroundImage = Resources.CheckBox_hover;
                this.Refresh();
            }
        }

        private void customButton_MouseLeave(object sender, System.EventArgs e)
        {
            if (!Selected)
            {
                BackgroundImage = Resources.CheckBox_off;
                this.Refresh();
            }
        }

        public event EventHandler CheckChanged;

        /// <summary>
        /// Toggling through Selected swaps the image before subscribers run, so handlers that read
        /// Selected see the new state. The original sender and mouse arguments are passed through
        /// unchanged.
        /// </summary>
        private void customButton_MouseClick(object sender, MouseEventArgs e)
        {
            Selected = !Selected;

            if (CheckChanged != null)
                CheckChanged(sender, e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
        }

        /// <summary>
        /// Starts unchecked at 18x18 with no caption, so only the image shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            BackgroundImage = Resources.CheckBox_off;

            Size = new Size(18, 18);

            Text = "";

            this.ResumeLayout(false);
        }
    }
}
