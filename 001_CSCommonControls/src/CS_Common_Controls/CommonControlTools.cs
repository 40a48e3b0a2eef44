/*
 * Static helpers for WinForms controls: choosing a font size that fits text inside a rectangle's
 * width, setting or initializing numeric up-down controls, and showing a message box without
 * blocking the caller. The numeric helpers report failures through Global.DevErr and return false
 * instead of throwing. The NumericUpDown and CustomNumericUpDown overloads have identical bodies.
 */
using static CS_Tools.Log;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CS_Common_Controls
{
	public class CommonControlTools
    {
		/// <summary>
		/// Tries sizes from max_font_size downward and returns the first whose measured width is
		/// strictly less than rect.Width. If none fits, the loop stops at min_font_size and returns
		/// it without measuring it.
		/// </summary>
		public static int GetFontSizeToFitWidth(System.Windows.Forms.PaintEventArgs e, Rectangle rect, string font, string text, int max_font_size, int min_font_size)
        {
			int font_size = max_font_size;
			// Sizes below 6 are raised to 6, so a request of 4 still gets 6.
			if (min_font_size < 6) 
			{
				min_font_size = 6;
			}
			// Keeps the range non-empty. With min 6 and max 6, max becomes 8, so 8 and 7 are
			// measured and 6 is the fallback.
			if (max_font_size <= min_font_size)
			{
				max_font_size = min_font_size + 2;
			}
			font_size = max_font_size;
			for (; font_size > min_font_size; font_size--)
			{
				var test_font = new Font(font, font_size);
				System.Drawing.SizeF size = new System.Drawing.SizeF();
				size = e.Graphics.MeasureString(text, test_font);
				if (size.Width < rect.Width)
				{
					break;
				}
			}
			return font_size;
        }

        public static bool SetNumericUpDown(ref CustomNumericUpDown control, decimal value)
        {
            try
            {
                //Validate the control.
                if (control == null)
                {
                    Global.DevErr("control is null", "SetNumericUpDown");
                    return false;
                }

                // Setting Value outside the control's Minimum and Maximum throws
                // ArgumentOutOfRangeException, which is caught below. Other exceptions are not
                // caught.
                control.Value = value;
                return true;
            }
            catch(ArgumentOutOfRangeException e)
            {
                Global.DevErr(e.Message, "SetNumericUpDown");
                return false;
            }
        }

        public static bool SetNumericUpDown(ref NumericUpDown control, decimal value)
        {
            try
            {
                //Validate the control.
                if (control == null)
                {
                    Global.DevErr("control is null", "SetNumericUpDown");
                    return false;
                }

                control.Value = value;
                    return true;
            }
            catch(ArgumentOutOfRangeException e)
            {
                Global.DevErr(e.Message, "SetNumericUpDown");
                return false;
            }
        }

        public static bool InitNumericUpDown(ref NumericUpDown control, decimal defaultValue, decimal maximum, decimal minimum, decimal increment, int decimalPlaces)
        {
            try
            {
                // Value is set last so it is checked against the new range. A null control or an
                // out-of-range default is caught by the general handler below.
                control.DecimalPlaces = decimalPlaces;
                control.Increment = increment;
                control.Maximum = maximum;
                control.Minimum = minimum;
                control.Value = defaultValue;
                return true;
            }
            catch(Exception e)
            {
                Global.DevErr(e.Message, "InitNumericUpDown");
                return false;
            }
        }

        public static bool InitNumericUpDown(ref CustomNumericUpDown control, decimal defaultValue, decimal maximum, decimal minimum, decimal increment, int decimalPlaces)
        {
            try
            {
                control.DecimalPlaces = decimalPlaces;
                control.Increment = increment;
                control.Maximum = maximum;
                control.Minimum = minimum;
                control.Value = defaultValue;
                return true;
            }
            catch (Exception e)
            {
                Global.DevErr(e.Message, "InitNumericUpDown");
                return false;
            }
        }

        public static void NonModalShow(string text
            , string caption
            , System.Windows.Forms.MessageBoxButtons buttons
            , System.Windows.Forms.MessageBoxIcon icon)
        {
            // The box runs on its own thread, so this call returns at once and the clicked button
            // is not returned.
            new System.Threading.Thread(() =>
            {
                MessageBox.Show(text, caption, buttons, icon);
            }).Start();
        }
    }
}
