/*
 * Keeps a short rolling list of event rows, stacks them inside this control, and passes entries on
 * to an expanded log once one is attached. Callers use the static addToLog, which works on the
 * most recently constructed instance through _this. LogToEntry builds a HistoryEntryControl,
 * subscribes to its hover and click events, updates the list under _historyLogMutex, and then adds
 * the row to Controls on the UI thread with Invoke. The paint handler then lays the listed rows
 * out from the bottom up. The list, the mutex and the expanded-log reference are static, so every
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using CS_PulseEC_Interface;
using CS_Common_Controls;


namespace MachineMonitoringHub
{
    public partial class HistoryControl : UserControl
    {
        /// <summary>
        /// Stays null until ExpandedHistoryLogReference is set; while it is null, addToLog and
        /// addToExpandedLog skip the expanded log.
        /// </summary>
        private static ExpandedHistoryControl _expanded_history_log = null;

        /// <summary>
        /// Cap on rows kept: the fifth add drops the row at index 0, which is the oldest.
        /// </summary>
        private const int _linesAvailable = 4;
        private static List<HistoryEntryControl> _historyLog = new List<HistoryEntryControl>();
        /// <summary>
        /// Guards _historyLog between the thread calling addToLog and the UI thread running the
        /// paint and hover handlers.
        /// </summary>
        private static Mutex _historyLogMutex = new Mutex();

        /// <summary>
        /// If no instance exists yet, addToLog's call through this throws a NullReferenceException,
        /// which addToLog catches and logs.
        /// </summary>
        private static HistoryControl _this;

        public HistoryControl()
        {
            this.InitializeComponent();
            this.historyLabel.Text = Properties.Resources.HistoryLabelStr;
            _this = this;
           
        }


        /// <summary>
        /// Write-only: the first non-null value sticks, and later assignments are ignored.
        /// </summary>
        public ExpandedHistoryControl ExpandedHistoryLogReference
        {
            set
            {
                if (_expanded_history_log == null)
                    _expanded_history_log = value;
            }
        }

        /// <summary>
        /// Steps down one point at a time from max_font_size until the text measured in Open Sans
        /// is narrower than rect, never going below 6. With max 12 and a text too wide at 12 but
        /// narrower at 11, the result is 11. A text that never fits gives 6, as does any max below
        /// 7.
        /// </summary>
        private int GetFontSizeToFitWidth(PaintEventArgs e, Rectangle rect, String text, int max_font_size)
        {
            int fontsize = max_font_size;
            if (max_font_size < 7)
            {
                return 6;
            }
            while (fontsize > 6)
            {
                Font tryFont = new Font("Open Sans", fontsize);
                SizeF sizef = new SizeF();

                sizef = e.Graphics.MeasureString(text, tryFont);
                if (sizef.Width < rect.Width)
                {
                    break;
                }
                fontsize--;
            }

            return fontsize;
        }


        private void HistoryControl_Paint(object sender, PaintEventArgs e)
        {
            // While the data layer reports that it is reading the history log, layout is skipped.
            if (DataCollectionWrapperInterface.ReadingHistoryLog)
                return;

            _historyLogMutex.WaitOne();

            int i=0;
            // Rows are stacked upward from 50 pixels above the bottom, with index 0 (the oldest)
            // lowest. At the designer height of 242 and a row height of 60, the four rows land at
            // y = 192, 132, 72 and 12.
            int offsetY = this.ClientRectangle.Height - 50;
            foreach (HistoryEntryControl hLog in _historyLog)
            {
                _historyLog[i].Visible = true;
                _historyLog[i].Refresh();
                _historyLog[i].Location = new Point(5, offsetY - (i * hLog.ClientRectangle.Height));
                i++;
            }

            _historyLogMutex.ReleaseMutex();
        }

        /// <summary>
        /// Hover colours apply to every row at once, not just the row under the pointer: leaving
        /// sets this colour on all rows, and entering sets a lighter shade on all of them.
        /// </summary>
        private void HistoryControl_ChildControlMouseLeave(object sender, EventArgs e)
        {
            int i = 0;
            Color oldBackColor = Color.FromArgb(255, 18, 46, 53);
            _historyLogMutex.WaitOne();
            for(int hLogCount = 0; hLogCount < _historyLog.Count; hLogCount++)
            {
                _historyLog[i].BackColor = oldBackColor;               
                i++;
            }
            _historyLogMutex.ReleaseMutex();
        }

        private void HistoryControl_ChildControlMouseEntered(object sender, EventArgs e)
        {
            int i = 0;
            Color entryHighlightBackColor = Color.FromArgb(255, 28, 56, 63);
            _historyLogMutex.WaitOne();
            foreach (HistoryEntryControl hLogControl in _historyLog)
            {
                _historyLog[i].BackColor = entryHighlightBackColor;
                i++;
            }
            _historyLogMutex.ReleaseMutex();
        }

        /// <summary>
        /// Raised with this control as sender when any listed row reports a click; the row's own
        /// arguments are passed on unchanged.
        /// </summary>
        public event EventHandler historyEntryMouseClicked;

        protected virtual void OnHistoryEntryMouseClicked(EventArgs e)
        {
            EventHandler handler = historyEntryMouseClicked;
            if (handler != null)
                handler(this, e);
        }

        private void HistoryControl_ChildControlMouseClicked(object sender, EventArgs e)
        {
                OnHistoryEntryMouseClicked(e);
        }


        public struct HistoryLog
        {
            public string message;
            public EcTypes.Event_ID errorType;
            public string timestamp;
            public SolidBrush stringBrushColor;
        }

        /// <summary>
        /// Entries are always added to the list, which keeps the newest _linesAvailable, but they
        /// go into Controls only once a window handle exists.
        /// </summary>
        private void LogToEntry(HistoryControl.HistoryLog _newLog)
        {
            HistoryEntryControl newEntry = new HistoryEntryControl(_newLog.errorType, _newLog.message, _newLog.timestamp);
            newEntry.mouseEntered += HistoryControl_ChildControlMouseEntered;
            newEntry.mouseLeave += HistoryControl_ChildControlMouseLeave;
            newEntry.historyEntryClicked += HistoryControl_ChildControlMouseClicked;
            
            _historyLogMutex.WaitOne();
            _historyLog.Add(newEntry);
            HistoryEntryControl oldest = null;
            if (_historyLog.Count > _linesAvailable)
            {
                oldest = _historyLog.First();
                _historyLog.Remove(oldest);
            }
            // Released before Invoke. Invoke waits for the UI thread, and its delegate and the
            // paint handler take this same mutex, so holding it across the call from a worker
            // thread would leave both threads waiting.
            _historyLogMutex.ReleaseMutex();

            // When full, the oldest is dropped from the list together with the add, and then
            // the new control goes in and the oldest comes out in one UI-thread call.
            if (oldest != null)
            {
                if (this.IsHandleCreated == false)
                    return;

                // Invoke blocks the caller until the UI thread has run the delegate, so the
                // Controls change has finished before this call returns.
                MethodInvoker uiMethod = delegate
                {
                    _historyLogMutex.WaitOne();
                    // A concurrent add on another thread may push newEntry out of the list before
                    // this runs, so the row is added only if it is still listed; the dropped
                    // oldest row is removed either way.
                    if (_historyLog.Contains(newEntry))
                        this.Controls.Add(newEntry);
                    this.Controls.Remove(oldest);
                    _historyLogMutex.ReleaseMutex();
                };
                this.Invoke(uiMethod);
            }
            else if (this.IsHandleCreated == true)
            {
                MethodInvoker uiMethod = delegate
                {
                    _historyLogMutex.WaitOne();
                    if (_historyLog.Contains(newEntry))
                        this.Controls.Add(newEntry);
                    _historyLogMutex.ReleaseMutex();
                };
                this.Invoke(uiMethod);
            }
        }


        /// <summary>
        /// Each entry goes to the compact list. It reaches the expanded log only when the message
        /// is non-empty, a reference is set and addToExpandedLog is true. Any exception, including
        /// one from Invoke, is logged by its message rather than passed up.
        /// </summary>
        public static void addToLog(HistoryControl.HistoryLog t_log, EcTypes.Event_ID errorType, bool addToExpandedLog)
        {
            try
            {
                _this.LogToEntry(t_log);

                if (t_log.message != "" && _expanded_history_log != null && addToExpandedLog == true)
                {
                    _expanded_history_log.add_history_log(t_log.errorType, t_log.message, t_log.timestamp);
                }
            }
            catch (Exception e)
            {
                CS_Tools.Log.Global.DevErr(e.Message);
            }
        }


        /// <summary>
        /// Sends an entry to the expanded log only, without adding a row to the compact list.
        /// </summary>
        public static void addToExpandedLog(HistoryControl.HistoryLog t_log)
        {
            if (t_log.message != "" && _expanded_history_log != null)
            {
                _expanded_history_log.add_history_log(t_log.errorType, t_log.message, t_log.timestamp);
            }
        }

    }
}
