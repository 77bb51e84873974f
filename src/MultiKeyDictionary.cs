/*
 * A two-level dictionary keyed by T1 then T2; reading an outer key adds an empty inner dictionary,
 * so d[a][b] = v works with no setup.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	new public Dictionary<T2, T3> this[T1 key] {
		get {
			// this works! => d["A"]["B"] = val;
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());
			
			Dictionary<T2, T3> result;
			TryGetValue(key, out result);
			return result;
		}
	}
	/// <summary>
	/// Returns false without adding an inner dictionary.
	/// </summary>
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> dicT3Value;
		TryGetValue(key1, out dicT3Value);
		if (dicT3Value == null) return false;
		
		return dicT3Value.ContainsKey(key2);
	}
}
