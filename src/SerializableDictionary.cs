/*
 * Dictionary that Unity can serialise. Before serialisation its pairs are copied into parallel
 * keys and values lists. After deserialisation the dictionary is cleared and rebuilt from those
 * lists in the same order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver {
  [SerializeField]
  List<TKey> keys = new List<TKey> ();

  [SerializeField]
  List<TValue> values = new List<TValue> ();

  public void OnBeforeSerialize () {
    keys.Clear ();
    values.Clear ();

    foreach (KeyValuePair<TKey, TValue> pair in this) {
      keys.Add (pair.Key);
      values.Add (pair.Value);
    }
  }

  public void OnAfterDeserialize () {
    Clear ();

    // Unequal counts mean a key or value type could not be serialised, so it throws instead of
    // pairing entries wrongly. Add also throws if the lists hold duplicate keys.
    if (keys.Count != values.Count)
      throw new System.Exception (String.Format ("there are {0} keys and {1} values after deserialization. Make sure that both key and value types are serializable.", keys.Count, values.Count));

    for (var i = 0; i < keys.Count; i++)
      Add (keys[i], values[i]);
  }
}
