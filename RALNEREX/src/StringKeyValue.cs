using System;

/// <summary>
/// A short text pair, as a JSON object {"k": ..., "v": ...}; shown as k followed by v.
/// </summary>
[Serializable]
public class StringKeyValue
{
    public string k;
    public string v;
}
