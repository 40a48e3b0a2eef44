/*
 * Paints today's day of the month as white text centred in the tile, on a control that allows a
 * transparent back colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>A calendar tile on the dashboard showing today's day of the month.</summary>
    public class DateControl : UserControl
    {
        public DateControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The day is read on every paint, so the number changes only when the tile is next
            // repainted.
            TextRenderer.DrawText(e.Graphics, DateTime.Now.Day.ToString(), new Font("Open Sans", 12F), ClientRectangle, Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
