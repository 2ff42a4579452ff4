/*
 * Lets Unity save a dictionary. Before saving it copies the entries into two serialized lists, and
 * after loading it rebuilds the entries from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Dictionary that Unity can serialize, kept as parallel key and value lists.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<TKey> keys = new List<TKey>();
    [SerializeField]
    private List<TValue> values = new List<TValue>();

    public void OnBeforeSerialize()
    {
        keys.Clear();
        values.Clear();
        foreach (KeyValuePair<TKey, TValue> pair in this)
        {
            keys.Add(pair.Key);
            values.Add(pair.Value);
        }
    }

    public void OnAfterDeserialize()
    {
        Clear();
        // Only as many pairs as the shorter list holds are used, and a repeated key keeps its last
        // value because the indexer overwrites.
        for (int i = 0; i < Math.Min(keys.Count, values.Count); i++)
        {
            this[keys[i]] = values[i];
        }
    }
}
