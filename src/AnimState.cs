/// <summary>
/// Five states, valued by declaration order from run 0 to left 4.
/// </summary>
public enum AnimState { run, jumpLoop, roll, right, left }
