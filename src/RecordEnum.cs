/// <summary>
/// Two modes: recording and playing back.
/// </summary>
public enum RecordEnum { Record, Play }
