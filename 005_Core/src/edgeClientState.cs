namespace Core {
/// <summary>
/// The client's life cycle as the native client reports it.
/// </summary>
public enum EdgeClientState {
    NOT_INITIALIZED = 0,
    INITIALIZED = 1,
    SHUT_DOWN = 2
}
/// <summary>
/// Native state-change callback: receives a pointer to the new state. The client keeps it in a field
/// so the delegate lives as long as the native side may call it.
/// </summary>
internal unsafe delegate void StateChangedCallback(int* state);
}
