/// <summary>
/// The side a transition wipe leaves towards.
/// </summary>
public enum TransitionDirection { Up, Down, Left, Right }
