/*
 * Numeric up-down box with preset colours, font, border, size and two decimal places that refills
 * its text whenever it has been left empty. The Value setter and the Enter, ValueChanged and
 * VisibleChanged handlers all call ValidateText. When the text is blank, ValidateText steps the
 * value up and down once so the control regenerates its number, then restores the stored value.
 * InternalSet guards that sequence, so the ValueChanged and Value-setter calls it triggers return
 * at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS_Tools;

namespace CS_Common_Controls
{
    public class CustomNumericUpDown : NumericUpDown
    {
        private const BorderStyle defaultBorderStyle = BorderStyle.FixedSingle;
        private const int defaultDecimalPlaces = 2;

        private Color defaultBackColor = Color.FromArgb(0xFF, 0x2B, 0x6E, 0x7C);
        private Font defaultFont = new Font("Open Sans", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        private Color defaultForeColor = Color.White;
        private Size defaultSize = new Size(114, 25);
        private bool _InternalSet = false;

        public CustomNumericUpDown()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Declared designer default for the colour that InitializeComponent applies from
        /// defaultBackColor.
        /// </summary>
        [DefaultValue(typeof(Color), "0xFF2B6E7C")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
            }
        }

        [DefaultValue(defaultBorderStyle)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }

            set
            {
                base.BorderStyle = value;
            }
        }

        [DefaultValue(defaultDecimalPlaces)]
        public new int DecimalPlaces
        {
            get
            {
                return base.DecimalPlaces;
            }

            set
            {
                base.DecimalPlaces = value;
            }
        }

        [DefaultValue(typeof(Font), @"Open Sans; 9.75F")]
        public new Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
            }
        }

        [DefaultValue(typeof(Color), "White")]
        public new Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;
            }
        }

        [DefaultValue(typeof(Size), "114, 25")]
        public new Size Size
        {
            get
            {
                return base.Size;
            }

            set
            {
                base.Size = value;
            }
        }

        /// <summary>
        /// Hides the base Value so that a programmatic set also repairs blank text. While
        /// ValidateText is running, the call made here returns immediately because InternalSet is
        /// true.
        /// </summary>
        public new decimal Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                base.Value = value;

                ValidateText();
            }
        }

        private bool InternalSet
        {
            get
            {
                return _InternalSet;
            }

            set
            {
                _InternalSet = value;
            }
        }
        #endregion Properties

        private void InitializeComponent()
        {
            this.SuspendLayout();

            BackColor = defaultBackColor;
            BorderStyle = defaultBorderStyle;
            DecimalPlaces = defaultDecimalPlaces;
            Font = defaultFont;
            ForeColor = defaultForeColor;
            Size = defaultSize;

            ValueChanged += new EventHandler(CustomNumericUpDown_ValueChanged);
            Enter += new EventHandler(CustomNumericUpDown_Enter);
            VisibleChanged += CustomNumericUpDown_VisibleChanged;

            this.ResumeLayout(false);
        }

        void CustomNumericUpDown_Enter(object sender, EventArgs e)
        {
            ValidateText();
        }

        void CustomNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ValidateText();
        }

        void CustomNumericUpDown_VisibleChanged(object sender, EventArgs e)
        {
            ValidateText();
        }

        internal void ValidateText()
        {
            // Disposed controls are ignored, and non-empty text needs no repair. Calls from
            // another thread are queued onto the UI thread with BeginInvoke, and this call returns
            // without waiting.
            if (IsDisposed) return;

            if (InternalSet || Text.Length != 0) return;

            if (InvokeRequired)
            {
                BeginInvoke(new ValidateTextDelegate(ValidateText));

                return;
            }

            try
            {
                InternalSet = true;

                // Store the current value (this will contain the default value, initially).
                decimal value = Value;

                // Invoke both increment and decrement button's events.
                UpButton();
                DownButton();

                // Reassigning the saved value undoes the stepping. With Increment 1, 5 goes to 6
                // and back to 5. At Maximum 10, UpButton stays at 10 and DownButton leaves 9, so
                // without this line the value would drift.
                Value = value;
            }
            catch (Exception e)
            {
                Log.Global.StdDevErr(e);
            }
            finally
            {
                // Runs even when stepping throws, so a failure does not leave every later
                // ValidateText call returning early.
                InternalSet = false;
            }
        }

        delegate void ValidateTextDelegate();
    }
}
