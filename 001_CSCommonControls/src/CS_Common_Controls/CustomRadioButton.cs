/*
 * Radio button whose text colour defaults to white, applied in InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CS_Common_Controls
{
    public class CustomRadioButton : RadioButton
    {
        private Color defaultForeColor = Color.White;

        public CustomRadioButton()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// The DefaultValue matches defaultForeColor, so the designer does not write white into
        /// generated code.
        /// </summary>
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
        #endregion Properties

        private void InitializeComponent()
        {
            this.SuspendLayout();

            ForeColor = defaultForeColor;

            this.ResumeLayout(false);
        }
    }
}
