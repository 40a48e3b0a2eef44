using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CS_Common_Controls
{
  /*
   * Class LinkedNumericUpDown
   * Controls a stacked set of NumericUpDown controls that are buffered from each other.
   * This class implements the logic only. The user must go define how these 
   * should show up on the form via the ControlCollection of that container.
   */

  public class LinkedNumericUpDown : IDisposable
  {
    #region Types

    /// <summary>
    /// Wraps one NumericUpDown at a fixed slot in the shared list. The list is treated as ordered
    /// from highest to lowest value. Raising a control pushes the one at Index - 1 up, and lowering
    /// it pushes the one at Index + 1 down.
    /// </summary>
    class NumericUpDownContainer
    {
      #region Public Delegates

      /// <summary>
      /// Delegate type for the ValueChangedEvents
      /// </summary>
      public delegate void ValueChangedDelegate();

      #endregion

      #region Public Events
      /// <summary>
      /// ValueChanged event, used to notify LinkedNumericUpDown; to be able to add any subscribers
      /// </summary>
      public event ValueChangedDelegate ValueChanged;

      #endregion

      #region Public Members

      public bool IgnoreChangeEvents {
        get
        {
          return _IgnoreChangeEvents;
        }
        set
        {
          // Every real toggle re-reads the control into PreviousValue. A value written while
          // events were ignored therefore becomes the new baseline instead of being compared
          // against a stale one.
          if (_IgnoreChangeEvents != value)
          {
            PreviousValue = Control.Value;
          }
          _IgnoreChangeEvents = value;
        }
      }

      private bool _IgnoreChangeEvents = false;

      public NumericUpDown Control { get; private set; } = null;

      public decimal PreviousValue { get; private set; } = 0;

      public int Index { get; private set; } = -1;

      public NumericUpDownContainer TopNeighbor { get; private set; } = null;

      public NumericUpDownContainer BottomNeighbor { get; private set; } = null;

      public List<NumericUpDownContainer> Parent { get; private set; } = null;

      /// <summary>
      /// The gaps used are those of the control that moves: TopBuffer on a rise and BottomBuffer on
      /// a fall. The neighbour's own buffers are not consulted.
      /// </summary>
      public decimal TopBuffer
      {
        get { return _TopBuffer; }
        set { _TopBuffer = value; }
      }
      private decimal _TopBuffer = 1;

      public decimal BottomBuffer
      {
        get { return _BottomBuffer; }
        set { _BottomBuffer = value; }
      }
      private decimal _BottomBuffer = 1;

      #endregion

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="parent">The list of controls</param>
      /// <param name="control">The control</param>
      public NumericUpDownContainer(ref List<NumericUpDownContainer> parent, ref NumericUpDown control, int index)
      {
        Parent = parent;
        Control = control;
        Index = index;
      }

      /// <summary>
      /// Set control parameters, like max and min and other setting
      /// fixup the PreviousValue and the Control value
      /// </summary>
      public bool Initialize()
      {
        decimal proposedValue;
        try
        {
          // Clamp the current value into Minimum..Maximum. A null Control or Parent, or a list
          // slot that is not this container, throws InvalidOperationException and leaves the
          // control unlinked.
          SanityCheckOk(Control.Value, out proposedValue);
          PreviousValue = Control.Value = proposedValue;
        }
        catch (System.InvalidOperationException ioEx)
        {
          CS_Tools.Log.Global.DevErr("Not initialized: " + ioEx.Message);
          return false;
        }
        catch (Exception ex)
        {
          CS_Tools.Log.Global.DevErr("Unknown Exception: " + ex.Message);
          return false;
        }


        // List indexers throw ArgumentOutOfRangeException at -1 and at Count. Swallowing it leaves
        // the first and last containers with a null neighbour, which ends the push chain there.
        try
        {
          TopNeighbor = Parent[Index - 1];
        }
        catch (ArgumentOutOfRangeException)
        {
        }
        catch (Exception ex)
        {
          CS_Tools.Log.Global.DevErr("TopNeighbor failed: Unknown Exception " + ex.Message);
          return false;
        }

        try
        {
          BottomNeighbor = Parent[Index + 1];
        }
        catch (ArgumentOutOfRangeException)
        {
        }
        catch (Exception ex)
        {
          CS_Tools.Log.Global.DevErr("TopNeighbor failed: Unknown Exception " + ex.Message);
          return false;
        }

        // Subscribed last so the clamping write above does not run neighbour logic before the
        // neighbours are resolved. Each call adds one more handler, so this must run once per
        // container.
        Control.ValueChanged += Control_ValueChanged;
        return true;
      }

      /// <summary>
      /// Test whether the value falls in the allowable range for Control
      /// </summary>
      /// <param name="value">Value to change to</param>
      /// <returns>True if value is in range</returns>
      private bool RangeCheck(decimal value)
      {
        if (value >= Control.Minimum && value <= Control.Maximum)
          return true;
        return false;
      }

      /// <summary>
      /// Validate we have good data to pass around. All references are not null and have data.
      /// </summary>
      /// <param name="newValue">Proposed value, which could be _PreviousValue</param>
      /// <returns>True if OK</returns>
      private bool SanityCheckOk(decimal newValue, out decimal proposedValue)
      {
        if (Control == null)
        {
          string message = "Control is null";
          CS_Tools.Log.Global.DevErr(message);
          throw new InvalidOperationException(message);
        }

        if (Parent == null)
        {
          string message = "Parent is null";
          CS_Tools.Log.Global.DevErr(message);
          throw new InvalidOperationException(message);
        }

        // Requires the container to sit at its own Index, which Add guarantees.
        if (Parent[Index] != this)
        {
          string message = "Sanity Check... Parent[Index] != this.. this isn't me!";
          CS_Tools.Log.Global.DevErr(message);
          throw new InvalidOperationException(message);
        }

        // Out-of-range values are clamped, not rejected; the false return only tells the caller a
        // clamp happened.
        if (newValue < Control.Minimum)
        {
          proposedValue = Control.Minimum;
          return false;
        }
        if (newValue > Control.Maximum)
        {
          proposedValue = Control.Maximum;
          return false;
        }

        proposedValue = newValue;
        return true;
      }

      /// <summary>
      /// Execute on a change to the control (incoming).
      /// This is only a trigger; we'll test for validity and range check and look later.
      /// To set the control value to appropriately handle range checks
      /// </summary>
      /// <param name="sender">NumericUpbDown Control</param>
      private void Control_ValueChanged(object sender, EventArgs e)
      {
        // Set while this class or LinkedNumericUpDown writes the value itself, so those writes do
        // not restart the push logic.
        if (IgnoreChangeEvents)
        {
          return;
        }

        decimal proposedValue;

        try
        {
          // The first pass only tests. It walks the neighbour chain, clamps at each end and throws
          // if a backed-off value leaves a control's range, writing nothing. A change that cannot
          // fit is undone before any neighbour moves.
          TestSetValue(Control.Value, true, out proposedValue);
        }
        catch (Exception ex)
        {
          CS_Tools.Log.Global.DevErr("TestSetValue FAILED because: " + ex.Message);
          // Revert with events ignored so the write-back does not trigger another round.
          decimal revertValue = PreviousValue;
          IgnoreChangeEvents = true;
          Control.Value = revertValue;
          IgnoreChangeEvents = false;
          return;
        }

        try
        {
          // Applies the tested proposal. Writes happen neighbour-first, because the recursion
          // returns before this control is assigned.
          TestSetValue(proposedValue, false, out proposedValue);
        }
        catch (Exception ex)
        {
          CS_Tools.Log.Global.DevErr("TestSetValue FAILED because: " + ex.Message);
          IgnoreChangeEvents = true;
          Control.Value = PreviousValue;
          IgnoreChangeEvents = false;
        }
      }

      /// <summary>
      /// Test-To-See or SET Value
      /// Private function which does the meat of the work clamping and adjusting values.
      /// </summary>
      /// <param name="value">Value we've been given by either a request, an external update, or an internal update</param>
      /// <param name="testOnly">True to test</param>
      /// <returns>Proposed value to send back</returns>
      private void TestSetValue(decimal value, bool testOnly, out decimal proposal)
      {
        decimal proposedValue;
        // if the incoming request fails on range, just use PreviousValue and fall through.
        if (!SanityCheckOk(value, out proposedValue))
        {
          value = proposedValue;
        }

        // Only the direction of travel decides which neighbour is checked; an unchanged value
        // touches neither.
        if (value > PreviousValue)
          ProcessTopNeighbor(value, testOnly, out proposal);
        else if (value < PreviousValue)
          CheckBottomNeighbor(value, testOnly, out proposal);
        else
          proposal = value;

        if (!testOnly)
        {
          try
          {
            // Ignoring is switched on before the write so the assignment's own ValueChanged is
            // dropped. ValueChanged is raised for every container written in the real pass,
            // including pushed neighbours and ones whose value did not change.
            IgnoreChangeEvents = true;
            PreviousValue = Control.Value = proposal;
            if (ValueChanged != null)
            {
              ValueChanged();
            }
            IgnoreChangeEvents = false;
          }
          catch (Exception ex)
          {
            CS_Tools.Log.Global.DevErr("Control.Value = value threw an exception: " + Environment.NewLine + ex.Message);
            throw ex;
          }

        }
      }

      /// <summary>
      /// This function may call upon TestSetValue for a _TopNeighbor if the value
      /// is out of the adjusted range. It could well call itself through recursion.
      /// </summary>
      /// <param name="value">The value you are trying to SET to</param>
      /// <param name="testOnly">Don't set</param>
      /// <returns>Proposed value</returns>
      private void ProcessTopNeighbor(decimal value, bool testOnly, out decimal proposal)
      {
        // if topNieghbor doesn't exist, just return the proposed value
        if (TopNeighbor == null)
        {
          proposal = value;
          return;
        }

        // Example: TopBuffer 1, value 5.5, neighbour at 6. The neighbour is asked for 6.5; if its
        // Maximum is 6.2 it clamps there and this control gets 5.2.
        decimal proposedNeighborValue = value + TopBuffer;

        // A neighbour already far enough above is left alone.
        if (proposedNeighborValue > TopNeighbor.Control.Value)
        {
          decimal neighborProposal;
          TopNeighbor.TestSetValue(proposedNeighborValue, testOnly, out neighborProposal);
          // Back off by the buffer from wherever the neighbour could go. If that leaves this
          // control's range, the whole change is refused by the throw.
          proposal = neighborProposal - TopBuffer;
          if (!RangeCheck(proposal))
          {
            throw new ArgumentOutOfRangeException("Proposed value is out of range");
          }
        }
        else
        {
          proposal = value;
        }
      }

      /// <summary>
      /// This function may call upon TestSetValue for a _BottomNeighbor if the value
      /// is out of the adjusted range. It could well call itself through recursion.
      /// </summary>
      /// <param name="value">The value you are trying to SET to</param>
      /// <param name="testOnly">Just test, no action</param>
      /// <returns>Proposed value</returns>
      private void CheckBottomNeighbor(decimal value, bool testOnly, out decimal proposal)
      {
        // if bottomNeighbor doesn't exist, just return the proposed value
        if (BottomNeighbor == null)
        {
          proposal = value;
          return;
        }

        // Mirror of the top case. Example: BottomBuffer 1, value 3, neighbour at 2.5 with Minimum
        // 2.2. The neighbour ends at 2.2 and this control at 3.2.
        decimal proposedNeighborValue = value - BottomBuffer; ;

        if (proposedNeighborValue < BottomNeighbor.Control.Value)
        {
          decimal neighborProposal;
          BottomNeighbor.TestSetValue(proposedNeighborValue, testOnly, out neighborProposal);
          proposal = neighborProposal + BottomBuffer;
          if (!RangeCheck(proposal))
          {
            throw new ArgumentOutOfRangeException("Proposed value is out of range");
          }
        }
        else
        {
          proposal = value;
        }

      }
    }
    #endregion

    #region Delegates

    /// <summary>
    /// Delegate for value changed events
    /// </summary>
    public delegate void ValueChangedDelegate();

    #endregion

    #region Events

    /// <summary>
    /// Value Changed event
    /// </summary>
    public event ValueChangedDelegate ValueChanged;

    #endregion

    #region Members

    /// <summary>
    /// The order of Add defines the stack; index 0 is the top.
    /// </summary>
    private List<NumericUpDownContainer> _ControlContainers = new List<NumericUpDownContainer>();

    private bool _IgnoreChangeEvents = false;

    private bool disposed = false;

    private bool IgnoreChangeEvents
    {
      get { return _IgnoreChangeEvents; }
      set
      {
        // Fans out only on an actual change, so each container snapshots its value once per
        // Begin/EndInternalSet.
        if (_IgnoreChangeEvents != value)
        {
          foreach (NumericUpDownContainer nudc in _ControlContainers)
          {
            nudc.IgnoreChangeEvents = value;
          }
        }
        _IgnoreChangeEvents = value;
      }
    }
    #endregion

    #region Constructors/Destructors

    /// <summary>
    /// Standard Dispose function
    /// </summary>
    private void doDispose()
    {
      // dispose of sub objects
    }

    ~LinkedNumericUpDown()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Protected dispose function for extensibility
    /// </summary>
    /// <param name="disposing">Disposing state</param>
    protected virtual void Dispose(bool disposing)
    {
      // Repeated Dispose calls are no-ops; the finalizer path skips logging and sub-object
      // cleanup.
      if (disposed)
        return;
      if (disposing)
      {
        CS_Tools.Log.Global.DevDbg("Dispose");
        doDispose();
      }
      disposed = true;
    }

    #endregion

    #region Public Functions


    /// <summary>
    /// Respond to the internal event to bubble up an outgoing event for those interested.
    /// </summary>
    private void ControlContainers_ValueChanged()
    {
      // Suppressed during an internal set so the caller's own writes are not echoed back.
      if (IgnoreChangeEvents)
      {
        return;
      }
      if (ValueChanged != null)
      {
        ValueChanged();
      }
    }

    /// <summary>
    /// Construct a new LinkedNumericUpDown + Control based on provided parameters
    /// </summary>
    public bool Add(NumericUpDown control, decimal topBuffer, decimal bottomBuffer, decimal defaultValue, decimal maximum, decimal minimum, decimal increment, int decimalPlaces)
    {
      CommonControlTools.InitNumericUpDown(ref control, defaultValue, maximum, minimum, increment, decimalPlaces);
      // The index is the count before appending, which is exactly the slot the container takes in
      // the list.
      NumericUpDownContainer controlContainer = new NumericUpDownContainer(ref _ControlContainers, ref control, _ControlContainers.Count());
      controlContainer.TopBuffer = topBuffer;
      controlContainer.BottomBuffer = bottomBuffer;
      controlContainer.ValueChanged += ControlContainers_ValueChanged;
      _ControlContainers.Add(controlContainer);
      return true;
    }

    /// <summary>
    /// In an app position on the GUI or in a userControl surface, the appropriate NumericUpdown Controls
    /// at this point.
    /// </summary>
    /// <returns>True if success</returns>
    public bool Initialize()
    {
      // Neighbours are looked up here, so every Add must come first.
      foreach (NumericUpDownContainer nudc in _ControlContainers)
      {
        nudc.Initialize();
      }
      return true;
    }

    /// <summary>
    /// In some cases we need to know that some or all of this class is changing a value,
    /// and we should make sure none of the sub objects *also* go off trying to work on
    /// that value as well.
    /// </summary>
    public bool BeginInternalSet()
    {
      // Not nestable: a second Begin before End is refused and logged.
      if (IgnoreChangeEvents)
      {
        CS_Tools.Log.Global.DevErr("Already ignoring ");
        return false;
      }
      IgnoreChangeEvents = true;
      return true;
    }

    /// <summary>
    /// Truning back on these events so we know the class isn't dead or we didn't forget we are still ignoring events
    /// </summary>
    public bool EndInternalSet()
    {
      if (!IgnoreChangeEvents)
      {
        CS_Tools.Log.Global.DevErr("Not currently ignoring");
        return false;
      }
      IgnoreChangeEvents = false;
      return true;
    }
    #endregion
  }
}
