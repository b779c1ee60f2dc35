/// <summary>
/// Public enum of two player states, valued 0 and 1 in declaration order.
/// </summary>
public enum PlayerState {
    UnableToDoShit,
    Default,
}
