using System.Collections.Generic;

public static class DictionaryExtensions
{
    /// <summary>
    /// The value stored under key, or the type's default (0 for numbers) when the key is absent.
    /// </summary>
    public static TValue TryGetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : default(TValue);
    }
}
