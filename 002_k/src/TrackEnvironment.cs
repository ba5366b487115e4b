/// <summary>
/// One bit each, and no other member: a random member is drawn from all of them.
/// </summary>
[System.Flags]
public enum TrackEnvironment { Desert = 1, Snow = 2, Jungle = 4, Fire = 8 }
