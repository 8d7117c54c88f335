/*
 * Declares read-only collection and dictionary interfaces in System.Collections.Generic, so code
 * here can name IReadOnlyCollection and IReadOnlyDictionary as framework types.
 */
namespace System.Collections.Generic
{
	public interface IReadOnlyCollection<T> : IEnumerable<T>, IEnumerable
	{
		int Count
		{
			get;
		}
	}
	public interface IReadOnlyDictionary<TKey, TValue> : IReadOnlyCollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
	{
		TValue this[TKey key]
		{
			get;
		}

		IEnumerable<TKey> Keys
		{
			get;
		}

		IEnumerable<TValue> Values
		{
			get;
		}

		bool ContainsKey(TKey key);

		bool TryGetValue(TKey key, out TValue value);
	}
}
