/// <summary>
/// Enumerates the three weapon kinds: bow, bomb and boomerang.
/// </summary>
public enum weapons { bow, bomb, boomerang };
