using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>The program's main window; the read thread shows its messages on it.</summary>
    public partial class MainHub : Form
    {
    }
}
