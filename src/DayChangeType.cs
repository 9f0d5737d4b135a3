/// <summary>
/// Three values by declaration order: sameDay 0, nextDay 1, noInternet 2.
/// </summary>
public enum DayChangeType { sameDay, nextDay, noInternet }
