/*
 * A WinForms control that collects log messages through ILogConsumer and paints the newest ones as
 * two columns: message text on the left and a bold time of day on the right. Each incoming message
 * is timestamped and appended to a list under a mutex, then Invalidate queues a repaint. The paint
 * handler rebuilds both display strings from the last eleven entries under the same mutex and
 * draws them bottom-aligned. Setting LogHandler moves the consumer registration from the old Log
 * to the new one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Drawing.Drawing2D;

using CS_Tools;

namespace MachineMonitoringHub
{
    public class HistoryLogControl : UserControl, ILogConsumer
    {
        private static StringFormat formatMessage = new StringFormat();
        private static StringFormat formatTime = new StringFormat();
        private static Font fontMessage = new Font("Arial", 9f);
        private static Font fontTime = new Font("Arial", 9f, FontStyle.Bold);
        private const int border = 7;
        private const int timeWidth = 75;
        /// <summary>
        /// Limits only how many entries are drawn; the list itself shrinks only when a clear
        /// message arrives.
        /// </summary>
        private const int _linesAvailable = 11;
        private struct HistoryLog
        {
            public string message;
            public DateTime timestamp;
        }

        private Log _LogHandler;
        private System.ComponentModel.IContainer components;

        private string _messageString = "";
        private string _timeString = "";

        private List<HistoryLog> _historyLog = new List<HistoryLog>();

        /// <summary>
        /// Guards _historyLog and the display strings between callers adding messages and the UI
        /// thread painting.
        /// </summary>
        private Mutex _historyLogMutex = new Mutex();

        #region Constructor
        public HistoryLogControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Helper Functions
        private void addDisplayLog(HistoryLog log)
        {
            // Each entry adds one newline-terminated line to both strings, so message and time
            // lines stay paired row by row.
            _messageString += String.Format("{0}:\n", log.message);
            // Twelve-hour time with the AM/PM designator appended directly, such as 02:05:09PM.
            _timeString += String.Format("{0:hh:mm:sstt}\n", log.timestamp);
        }

        private void updateDisplayLog()
        {
            _historyLogMutex.WaitOne();

            this._messageString = "";
            this._timeString = "";

            // With 15 entries the loop starts at 15 - 11 = 4 and draws indexes 4 to 14, the newest
            // eleven.
            if (this._historyLog.Count > _linesAvailable)
            {
                for (int i = this._historyLog.Count - _linesAvailable; i < this._historyLog.Count; i++)
                {
                    addDisplayLog(this._historyLog[i]);
                }
            } else
            {
                foreach (HistoryLog l in this._historyLog)
                {
                    addDisplayLog(l);
                }
            }

            _historyLogMutex.ReleaseMutex();
        }
        #endregion

        #region Paint
        private void HistoryLogControl_Paint(object sender, PaintEventArgs e)
        {
            formatMessage.Alignment = StringAlignment.Near;
            // Bottom alignment keeps the newest line at the lower edge, so any overflow is pushed
            // off the top.
            formatMessage.LineAlignment = StringAlignment.Far;
            formatTime.Alignment = StringAlignment.Far;
            formatTime.LineAlignment = StringAlignment.Far;

            // Runs from mostly transparent white at the top to opaque white at the bottom, so
            // older lines appear faded.
            LinearGradientBrush brush = new LinearGradientBrush(
                new Point(0, 0),
                new Point(0, ClientRectangle.Height),
                Color.FromArgb(65, 255, 255, 255),
                Color.FromArgb(255, 255, 255, 255));

            this.updateDisplayLog();

            // The time column takes the right 75 pixels; at the default width of 229, messages get
            // 0 to 152 and times start at 154.
            int timeLeft = new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size).Width - timeWidth - 1;
            Rectangle rectMessage = new Rectangle(0, 0, timeLeft, this.ClientRectangle.Height - 1);
            Rectangle rectTime = new Rectangle(timeLeft + 1, 0, 73, this.ClientRectangle.Height - 1);

            e.Graphics.DrawString(
                this._messageString, HistoryLogControl.fontMessage, brush, rectMessage, HistoryLogControl.formatMessage);
            e.Graphics.DrawString(
                this._timeString, HistoryLogControl.fontTime, brush, rectTime, HistoryLogControl.formatTime);
        }
        #endregion

        #region Message Processers
        private void AddNewMessage(string message)
        {
            _historyLogMutex.WaitOne();
            try
            {
                // DateTime.Now records when the control received the message, not when it was
                // logged.
                HistoryLog h = new HistoryLog();
                h.timestamp = DateTime.Now;
                h.message = message;
                this._historyLog.Add(h);

                // Invalidate only schedules a repaint; the list is read later in the paint
                // handler.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                Log.Global.DevErr("DataUpdated Error: " + ex.Message);
            }
            _historyLogMutex.ReleaseMutex();
        }
        #endregion

        #region Public Interface
        public Log LogHandler
        {
            get { return _LogHandler; }
            set
            {
                // An equal ID is treated as the same handler, so re-registration is skipped.
                if (value != null && _LogHandler != null && value.ID == _LogHandler.ID)
                    return;

                // Deregistering first stops the old handler from delivering messages to this
                // control.
                if (_LogHandler != null)
                    _LogHandler.DeregisterConsumer(this);

                _LogHandler = value;

                if (_LogHandler != null)
                    _LogHandler.RegisterConsumer(this);
            }
        }
        #endregion

        /// <summary>
        /// Every message kind funnels into AddNewMessage, so all levels are displayed alike.
        /// </summary>
        void ILogConsumer.LogOnWarningMessage(string m) { AddNewMessage(m); }
        void ILogConsumer.LogOnSuccessMessage(string m) { AddNewMessage(m); }
        void ILogConsumer.LogOnLastConsoleMessage(string m) { AddNewMessage(m); }
        void ILogConsumer.LogOnErrorMessage(string m) { AddNewMessage(m); }
        void ILogConsumer.LogOnDebugMessage(string m) { AddNewMessage(m); }
        void ILogConsumer.LogOnConsoleMessage(string m) { AddNewMessage(m); }
        /// <summary>
        /// Invalidate runs after the mutex is released so the repaint sees the emptied list.
        /// </summary>
        void ILogConsumer.LogOnClearMessages() { _historyLogMutex.WaitOne(); try { this._historyLog.Clear(); } finally { _historyLogMutex.ReleaseMutex(); } this.Invalidate(); }
        void ILogConsumer.LogOnAppendConsoleMessage(string m) { AddNewMessage(m); }

        #region Dispose overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Double buffering avoids flicker, since the whole text is redrawn on each paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HistoryLogControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "HistoryLogControl";
            this.Size = new System.Drawing.Size(229, 119);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HistoryLogControl_Paint);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
