/// <summary>
/// Ordered from no trophy up: the code compares trophies and indexes trophy images by value.
/// </summary>
public enum Trophy { None, Participation, Bronze, Silver, Gold }
