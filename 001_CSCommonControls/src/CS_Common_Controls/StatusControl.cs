using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using CS_Tools;


namespace CS_Common_Controls
{
  public partial class StatusControl : UserControl
  {
    #region Private Members

    private int _MaxConsoleMessages = 200;

    private CS_Tools.Log _LogHandler = null;

    /// <summary>
    /// Serialises edits of the text box across the log swap, appends, replacements and clears. A
    /// Mutex belongs to the thread that acquired it and can be re-entered by it. ReleaseMutex must
    /// run on that same thread.
    /// </summary>
    private Mutex messageMutex = new Mutex();

    /// <summary>
    /// False only after a LastConsoleMessage append. While false, each further LastConsoleMessage
    /// overwrites that line instead of adding one. Every other append sets it back to true.
    /// </summary>
    private bool LastLineIsNewLine = true;

    #endregion

    #region Public Members
    
    /// <summary>
    /// Link up the Status window to the log set in the object.
    /// </summary>
    public CS_Tools.Log LogHandler { set
    { CS_Tools.Log logHandler = value;
      try
      {
        messageMutex.WaitOne();

        // The early returns inside try still release the mutex through finally.
        if (_LogHandler == logHandler)
        {
          return;
        }

        // short circuit on same Log Instances, we don't need to re-advise
        if (_LogHandler != null && logHandler != null && _LogHandler.ID == logHandler.ID)
        {
          return;
        }

        // Unadvise listener if we have one
        if (_LogHandler != null)
        {
          // Detach from the old log first so it stops calling into this control. This is the only
          // place subscriptions are removed, so passing null is how to detach.
          _LogHandler.OnAppendConsoleMessage -= MessageHandler_AppendConsoleMessage;
          _LogHandler.OnClearMessages -= MessageHandler_ClearMessages;
          _LogHandler.OnConsoleMessage -= MessageHandler_ConsoleMessage;
          _LogHandler.OnDebugMessage -= MessageHandler_DebugMessage;
          _LogHandler.OnErrorMessage -= MessageHandler_ErrorMessage;
          _LogHandler.OnLastConsoleMessage -= MessageHandler_LastConsoleMessage;
          _LogHandler.OnSuccessMessage -= MessageHandler_SuccessMessage;
          _LogHandler.OnWarningMessage -= MessageHandler_WarningMessage;
        }

        // Set _LogHandler
        _LogHandler = logHandler;

        // subscribe new listeners
        if (_LogHandler != null)
        {
          _LogHandler.OnAppendConsoleMessage += MessageHandler_AppendConsoleMessage;
          _LogHandler.OnClearMessages += MessageHandler_ClearMessages;
          _LogHandler.OnConsoleMessage += MessageHandler_ConsoleMessage;
          _LogHandler.OnDebugMessage += MessageHandler_DebugMessage;
          _LogHandler.OnErrorMessage += MessageHandler_ErrorMessage;
          _LogHandler.OnLastConsoleMessage += MessageHandler_LastConsoleMessage;
          _LogHandler.OnSuccessMessage += MessageHandler_SuccessMessage;
          _LogHandler.OnWarningMessage += MessageHandler_WarningMessage;
        }
      }
      finally
      {
        messageMutex.ReleaseMutex();
      }
    } }
    
    /// <summary>
    /// Length of the console 
    /// </summary>
    public int MaxConsoleMessages
    {
      get { return _MaxConsoleMessages; }
      set
      {
        // Negative values are ignored and keep the old limit; zero is accepted.
        if (value < 0)
          return;
        else
          _MaxConsoleMessages = value;
      }
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public StatusControl()
    {
      InitializeComponent();
    }

    private void StatusControl_Load(object sender, EventArgs e)
    {
    }

    #endregion

    #region Message Handlers

    /// <summary>
    /// MessageHandler_Message is the function called when we should add something to the
    /// console window.
    /// </summary>
    public void MessageHandler_ConsoleMessage(string message)
    {
      if (IsDisposed)
        return;
      string newMessage = message + Environment.NewLine;
      AppendNewText(newMessage, Color.Black, FontStyle.Regular, true);
    }
    /// <summary>
    /// Add to the end of the message and don't start a new line
    /// </summary>
    public void MessageHandler_AppendConsoleMessage(string message)
    {
      if (IsDisposed)
        return;
      string newMessage = message;
      AppendNewText(newMessage, Color.Black, FontStyle.Regular, true);
    }

    /// <summary>
    /// Add to the end of the current message and finish off with a newline;
    /// Great for status messages that we want updated or replaced.
    /// </summary>
    public void MessageHandler_LastConsoleMessage(string message)
    {
      if (IsDisposed)
        return;

      // Do this so they don't have to check the thread.
      if (InvokeRequired)
      {
        // Invoke rather than BeginInvoke, so the flag check and the line replacement run on the UI
        // thread before this returns.
        Invoke(new Log.MessageDelegate(MessageHandler_LastConsoleMessage), new object[] {message});
        return;
      }

      string newMessage = message + Environment.NewLine;
      if (LastLineIsNewLine)
      {
        AppendNewText(newMessage, Color.Black, FontStyle.Regular, false);
      }
      else
      {
        messageMutex.WaitOne();

        LastLineIsNewLine = false;

        // pop off the second to last line (based on StatusMessage.endswith("/n")
        int lastLine = richTextBoxStatusMessages.Lines.Length - 2;
        int beginIndex =
          richTextBoxStatusMessages.GetFirstCharIndexFromLine(lastLine);
        // The range stops before the line's newline, so the newline is kept. Example: text
        // "a\nprogress 10%\n" gives Lines a, progress 10% and a trailing empty entry. lastLine is
        // 1, the range runs from 2 to 14, and only "progress 10%" is replaced.
        int endIndex = (lastLine < richTextBoxStatusMessages.Lines.Count() - 1) ? richTextBoxStatusMessages.GetFirstCharIndexFromLine(lastLine + 1) - 1 : richTextBoxStatusMessages.Text.Length;

        richTextBoxStatusMessages.Select(beginIndex, endIndex - beginIndex);
        richTextBoxStatusMessages.SelectedText = message;

        messageMutex.ReleaseMutex();
      }
    }

    /// <summary>
    /// MessageHandler_Message is the function called when we get a debug message
    /// </summary>
    public void MessageHandler_DebugMessage(string message)
    {
      if (IsDisposed)
        return;
      string newMessage = message + Environment.NewLine;
      AppendNewText(newMessage, Color.Blue, FontStyle.Italic, true);
    }

    /// <summary>
    /// MessageHandler_Message is the function called when we get a warning message
    /// </summary>
    public void MessageHandler_WarningMessage(string message)
    {
      if (IsDisposed)
        return;

      string newMessage = "WARN*** " + message + Environment.NewLine;
      AppendNewText(newMessage, Color.Orange, FontStyle.Bold, true);
    }

    /// <summary>
    /// MessageHandler_Message is the function called when we get an error message
    /// </summary>
    public void MessageHandler_ErrorMessage(string message)
    {
      if (IsDisposed)
        return;
      string newMessage = "ERROR!!! " + message + Environment.NewLine;
      AppendNewText(newMessage, Color.Red, FontStyle.Bold, true);
    }

    /// <summary>
    /// A successful message for some top level repeatable task
    /// </summary>
    public void MessageHandler_SuccessMessage(string message)
    {
      if (IsDisposed)
        return;
      string newMessage = message + Environment.NewLine;
      AppendNewText(newMessage, Color.Green, FontStyle.Bold, true);
    }

    /// <summary>
    /// Clear the status messages fram the Window
    /// </summary>
    public void MessageHandler_ClearMessages()
    {
      if (IsDisposed)
        return;
      if (InvokeRequired)
      {
        Invoke(new Log.ClearMessageDelegate(MessageHandler_ClearMessages), new object[] { });
        return;
      }
      messageMutex.WaitOne();
      richTextBoxStatusMessages.Text = "";
      LastLineIsNewLine = true;
      messageMutex.ReleaseMutex();
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Delegate to set the text...
    /// </summary>
    private delegate void AppendNewTextDelegate(string message, Color textColor, FontStyle fontStyle, bool LastLineIsNew);

    /// <summary>
    /// General purpose function to append text to the Status Message text window. 
    /// </summary>
    private void AppendNewText(string message, Color textColor, FontStyle fontStyle, bool LastLineIsNew)
    {
      // added in an issue on a shutdown command where the control was disposed since last we checked on main thread.
      if (IsDisposed)
        return;

      // Off the UI thread the append is queued and this returns at once.
      if (InvokeRequired)
      {
        // Make sure you BeginInvoke here, since you're going to pass control back *almost* immediatley
        BeginInvoke(new AppendNewTextDelegate(doAppendNewText), new object[] {message, textColor, fontStyle, LastLineIsNew});
      }
      else
      {
        // not sure if this check is actually what we want, but we were getting exceptions like
        // ***ERROR: Index: Exception calling MessageHandler_ConsoleMessage - Invoke or BeginInvoke cannot be called
        // on a control until the window handle has been created.
        if (Handle != (IntPtr)0)
        {
          doAppendNewText(message, textColor, fontStyle, LastLineIsNew);
        }
      }
    }


    private void doAppendNewText(string message, Color textColor, FontStyle fontStyle, bool LastLineIsNew)
    {
      // Re-checked because a queued append can run after the control was disposed.
      if (IsDisposed)
        return;
      try
      {
        messageMutex.WaitOne();
        LastLineIsNewLine = LastLineIsNew;
        int startLength = richTextBoxStatusMessages.TextLength;
        richTextBoxStatusMessages.AppendText(message);
        // select it and apply the requested color and font style
        richTextBoxStatusMessages.SelectionStart = startLength;
        richTextBoxStatusMessages.SelectionLength = message.Length;
        richTextBoxStatusMessages.SelectionColor = textColor;
        // The new Font keeps the current face and size and changes only the style.
        richTextBoxStatusMessages.SelectionFont = new Font(richTextBoxStatusMessages.SelectionFont, fontStyle);

        richTextBoxStatusMessages.ScrollToCaret();

        // Trim from the top: everything before line Lines.Length - MaxConsoleMessages is removed.
        // Example: 203 lines with a limit of 200 removes the first 3.
        if (richTextBoxStatusMessages.Lines.Length > MaxConsoleMessages)
        {
          // ReadOnly is lifted only for the deletion and set back right after it.
          richTextBoxStatusMessages.ReadOnly = false;
          richTextBoxStatusMessages.Select(0, richTextBoxStatusMessages.GetFirstCharIndexFromLine(richTextBoxStatusMessages.Lines.Length - MaxConsoleMessages));
          richTextBoxStatusMessages.SelectedText = "";
          richTextBoxStatusMessages.ReadOnly = true;
        }
      }
      catch (Exception)
      {
        // Any edit failure drops the message silently; finally still releases the mutex.
        return;
      }
      finally
      {
        messageMutex.ReleaseMutex();
      }
    }
    #endregion
  }

  partial class StatusControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.richTextBoxStatusMessages = new System.Windows.Forms.RichTextBox();
      this.SuspendLayout();
      // 
      // richTextBoxStatusMessages
      // 
      this.richTextBoxStatusMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.richTextBoxStatusMessages.Location = new System.Drawing.Point(0, 0);
      this.richTextBoxStatusMessages.Name = "richTextBoxStatusMessages";
      this.richTextBoxStatusMessages.ReadOnly = true;
      this.richTextBoxStatusMessages.Size = new System.Drawing.Size(515, 238);
      this.richTextBoxStatusMessages.TabIndex = 0;
      this.richTextBoxStatusMessages.Text = "";
      // 
      // StatusControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.richTextBoxStatusMessages);
      this.Name = "StatusControl";
      this.Size = new System.Drawing.Size(516, 239);
      this.Load += new System.EventHandler(this.StatusControl_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.RichTextBox richTextBoxStatusMessages;
  }
}
