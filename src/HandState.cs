/// <summary>
/// Internal enum of two hand states, Resting and Attacking, valued 0 and 1.
/// </summary>
enum HandState {
    Resting,
    Attacking,
}
