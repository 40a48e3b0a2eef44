using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>The graph menu's help picture, laid over the details view with a see-through background.</summary>
    public class OverlayHelpBox : UserControl
    {
        public OverlayHelpBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
