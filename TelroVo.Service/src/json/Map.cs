/*
 * Dictionary subclass with method-style accessors; storage and lookup stay in the base class.
 */
using System.Collections.Generic;

namespace TelroVo.Service.json
{
    public class Map<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public Map() : base() { }

        /// <summary>
        /// Delegates to Add, so a duplicate key throws ArgumentException instead of overwriting.
        /// </summary>
        public void Put(TKey key, TValue value)
        {
            this.Add(key, value);
        }

        /// <summary>
        /// A missing key returns default, null or zero, instead of throwing.
        /// </summary>
        public TValue Get(TKey key)
        {
            if (this.ContainsKey(key))
            {
                return this[key];
            }
            return default(TValue);
        }

        /// <summary>
        /// Hides the base bool Remove and drops whether the key existed.
        /// </summary>
        public new void Remove(TKey key)
        {
            base.Remove(key);
        }

        public int GetSize()
        {
            return this.Count;
        }

        /// <summary>
        /// Returns a new list, so later map changes do not alter it.
        /// </summary>
        public List<TKey> GetKeys()
        {
            return new List<TKey>(this.Keys);
        }

        public List<TValue> GetValues()
        {
            return new List<TValue>(this.Values);
        }
    }
}
