/*
 * Carries a state value in an EventArgs, boxed as System.ValueType; State returns it unchanged.
 */
#region using
using System;
using std;
#endregion
namespace Core {
public class StateChangedEventArgs : System.EventArgs {
    public StateChangedEventArgs(System.ValueType arg) {
        this.state = arg;
    }
    private System.ValueType state;
    public System.ValueType State {
        get {
            return state;
        }
    }
}
}
