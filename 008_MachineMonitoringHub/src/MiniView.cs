/*
 * Hosts one StatusControl switched into mini-view mode and raises that control's drag and maximize
 * events again as its own, so a parent subscribes to this control instead of the inner panel.
 */
using System;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Compact status control that forwards the events of its status panel.
    /// This is the "mini view" 
    /// </summary>
    public partial class MiniView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates statusControl1. The control is
        /// then put into mini-view mode before the seven forwarding handlers are attached.
        /// </summary>
        public MiniView()
        {
            InitializeComponent();
            statusControl1.this_is_miniview();
            statusControl1.OnChildDrag += new MouseEventHandler(child_OnChildDrag);
            statusControl1.OnChildMaximizeToCrash += new EventHandler(child_OnChildMaxToCrash);
            statusControl1.OnChildMaximizeToVibe += new EventHandler(child_OnChildMaxToVibe);
            statusControl1.OnChildMaximizeToTemp += new EventHandler(child_OnChildMaxToTemp);
            statusControl1.OnChildMaximizeToHumid += new EventHandler(child_OnChildMaxToHumid);
            // The child's OnChildMaximizeToPressure event is exposed here under the shorter name
            // OnChildMaxToPres.
            statusControl1.OnChildMaximizeToPressure += new EventHandler(child_OnChildMaxToPres);
            statusControl1.OnChildMaximizeToLumin += new EventHandler(child_OnChildMaxToLumin);
        }

        #region OnChildDrag event
        public event MouseEventHandler OnChildDrag;

        /// <summary>
        /// Passes the child's sender and arguments through unchanged, so handlers see the inner
        /// source as sender, not this MiniView. With no subscribers the event is dropped.
        /// </summary>
        private void child_OnChildDrag(object sender, MouseEventArgs e)
        {
            if (OnChildDrag != null)
            {
                OnChildDrag(sender, e);
            }
        }
        #endregion OnChildDrag event

        #region OnChildMaximizeToCrash event
        public event EventHandler OnChildMaxToCrash;

        /// <summary>
        /// The maximize forwarders below follow the same pattern: they raise only when a handler is
        /// attached and keep the original sender.
        /// </summary>
        private void child_OnChildMaxToCrash(object sender, EventArgs e)
        {
            if (OnChildMaxToCrash != null)
            {
                OnChildMaxToCrash(sender, e);
            }
        }

        #endregion OnChildMaximizeToCrash event

        #region OnChildMaximizeToVibe event
        public event EventHandler OnChildMaxToVibe;

        private void child_OnChildMaxToVibe(object sender, EventArgs e)
        {
            if (OnChildMaxToVibe != null)
            {
                OnChildMaxToVibe(sender, e);
            }
        }

        #endregion OnChildMaximizeToVibe event

        #region OnChildMaximizeToTemp event
        public event EventHandler OnChildMaxToTemp;

        private void child_OnChildMaxToTemp(object sender, EventArgs e)
        {
            if (OnChildMaxToTemp != null)
            {
                OnChildMaxToTemp(sender, e);
            }
        }

        #endregion OnChildMaximizeToTemp event

        #region OnChildMaximizeToHumid event
        public event EventHandler OnChildMaxToHumid;

        private void child_OnChildMaxToHumid(object sender, EventArgs e)
        {
            if (OnChildMaxToHumid != null)
            {
                OnChildMaxToHumid(sender, e);
            }
        }

        #endregion OnChildMaximizeToHumid event

        #region OnChildMaximizeToPres event
        public event EventHandler OnChildMaxToPres;

        private void child_OnChildMaxToPres(object sender, EventArgs e)
        {
            if (OnChildMaxToPres != null)
            {
                OnChildMaxToPres(sender, e);
            }
        }

        #endregion OnChildMaximizeToPres event


        #region OnChildMaximizeToLumin event
        public event EventHandler OnChildMaxToLumin;

        private void child_OnChildMaxToLumin(object sender, EventArgs e)
        {
            if (OnChildMaxToLumin != null)
            {
                OnChildMaxToLumin(sender, e);
            }
        }

        #endregion OnChildMaximizeToLumin event
    }
}
