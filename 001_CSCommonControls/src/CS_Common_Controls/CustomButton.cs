/*
 * Flat button with white text that draws a white outline while the mouse is over it. The
 * constructor applies the default flat style, font, text colour and double buffering. It hooks
 * MouseEnter and MouseLeave to flip the hovering flag and force a repaint. OnPaint then draws the
 * outline over the standard rendering, unless the button is marked selected or EnableHoverEffect
 * is false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CS_Common_Controls.Properties;

namespace CS_Common_Controls
{
    public class CustomButton : Button
    {
        private const bool defaultDoubleBuffered = true;
        private const FlatStyle defaultFlatStyle = FlatStyle.Flat;
        private Font defaultFont = new Font("Open Sans", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        private Color defaultForeColor = Color.White;

        private bool _selected;
        private bool hovering;
        /// <summary>
        /// Two-pixel pen for the hover outline, created once per button and reused on every paint.
        /// </summary>
        private Pen myPen = new Pen(Color.White, 2);

        public CustomButton()
        {
            FlatStyle = FlatStyle.Flat;
            Font = defaultFont;
            ForeColor = defaultForeColor;
            DoubleBuffered = defaultDoubleBuffered;

            this.MouseEnter += new System.EventHandler(customButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(customButton_MouseLeave);
            this.Refresh();
        }

        #region Properties
        public bool EnableHoverEffect = true;

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// Control.DoubleBuffered is protected, so hiding it with a public property exposes it to
        /// callers and the designer. The DefaultValue matches what the constructor sets, so the
        /// designer leaves it out of generated code when unchanged.
        /// </summary>
        [DefaultValue(defaultDoubleBuffered)]
        public new bool DoubleBuffered
        {
            get
            {
                return base.DoubleBuffered;
            }

            set
            {
                base.DoubleBuffered = value;
            }
        }

        [DefaultValue(defaultFlatStyle)]
        public new FlatStyle FlatStyle
        {
            get 
            { 
                return base.FlatStyle; 
            }

            set 
            {
                base.FlatStyle = value; 
            }
        }

        [DefaultValue(typeof(Font), @"Open Sans; 14.25F")]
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
        #endregion Properties

        private void customButton_MouseEnter(object sender, System.EventArgs e)
        {
            hovering = true;
            this.Refresh();
        }

        private void customButton_MouseLeave(object sender, System.EventArgs e)
        {
            hovering = false;
            this.Refresh();
        }

        /// <summary>
        /// Base painting runs first so the outline lands on top of the button face. The rectangle
        /// is inset one pixel on each side: on a 100x40 button it runs from (1,1) to (99,39).
        /// Setting Selected does not repaint by itself, so the outline changes only on the next
        /// paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (hovering && !_selected && EnableHoverEffect)
            {
                Rectangle r = new Rectangle(1, 1, Width - 2, Height - 2);
                pevent.Graphics.DrawRectangle(myPen, r);
            }
        }
    }
}
