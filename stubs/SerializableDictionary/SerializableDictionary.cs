// Stand-in for the SerializableDictionary helper: a Dictionary whose entries the inspector (here the scene builder) fills.
using System;
using System.Collections.Generic;

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
