/*
 * Stores key-value pairs where one key may be null. The one optional null-key entry lives in two
 * fields, and every non-null key goes to an ordinary Dictionary inside. Each operation tests
 * whether the key is null and then either uses those two fields or forwards to the inner
 * dictionary. Enumeration, CopyTo and the key and value views list the inner entries first and the
 * null-key entry last, and their counts add one while the null-key entry exists. The key and value
 * views wrap the owner and read its private fields on each call, so they reflect later changes
 * instead of holding a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AntiCheat.Collections
{
    #region Internal

    /// <summary>
    /// Implements the normal dictionary feature set, with the notable exception that the Key is permitted to be null.
    /// </summary>
    internal class NullKeyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Records whether the null-key entry exists. It is kept apart from nullKeyValue because a
        /// stored value may itself be null or default, so the value alone cannot show presence.
        /// </summary>
        private bool hasNullKey;

        /// <summary>
        /// Reset to default on Remove and Clear so a removed value is not kept referenced.
        /// </summary>
        private TValue nullKeyValue;

        /// <summary>
        /// Holds only non-null keys, since Dictionary rejects null keys; every path must handle a
        /// null key before reaching this.
        /// </summary>
        private IDictionary<TKey, TValue> dictionary;

        public NullKeyDictionary()
        {
            dictionary = new Dictionary<TKey, TValue>();
        }

        public int Count
        {
            get
            {
                // For example, three non-null entries plus a null-key entry give 3 + 1 = 4.
                return dictionary.Count + (hasNullKey ? 1 : 0);
            }
        }

        public bool IsReadOnly => false;

        /// <summary>
        /// Each access creates a new view over this instance rather than a copy of the keys.
        /// </summary>
        public ICollection<TKey> Keys => new KeyCollection<TKey, TValue>(this);

        public ICollection<TValue> Values => new ValueCollection<TKey, TValue>(this);

        public TValue this[TKey key]
        {
            get
            {
                // For a non-nullable value-type key this test is never true, so such keys always
                // go to the inner dictionary.
                if (key == null)
                {
                    if (hasNullKey)
                    {
                        return nullKeyValue;
                    }
                    else
                    {
                        // Matches what the inner dictionary does for a missing key.
                        throw new KeyNotFoundException();
                    }
                }

                return dictionary[key];
            }

            set
            {
                if (key == null)
                {
                    // Unlike Add, the indexer creates or overwrites the null-key entry without
                    // throwing.
                    hasNullKey = true;
                    nullKeyValue = value;
                }
                else
                {
                    dictionary[key] = value;
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (key == null)
            {
                // A second null-key Add throws, as Dictionary.Add does for a duplicate key.
                if (hasNullKey)
                {
                    throw new ArgumentException("An entry with a null key already exists.", nameof(key));
                }

                hasNullKey = true;
                nullKeyValue = value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            if (key == null)
            {
                return hasNullKey;
            }
            else
            {
                return dictionary.ContainsKey(key);
            }
        }

        public bool Remove(TKey key)
        {
            if (key == null)
            {
                // The flag is read before it is cleared so the result says whether an entry was
                // removed; removing an absent null key returns false and changes nothing.
                bool was = hasNullKey;
                hasNullKey = false;
                nullKeyValue = default;
                return was;
            }
            else
            {
                return dictionary.Remove(key);
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            if (key == null)
            {
                if (hasNullKey)
                {
                    value = nullKeyValue;
                    return true;
                }
                else
                {
                    value = default;
                    return false;
                }
            }
            else
            {
                return dictionary.TryGetValue(key, out value);
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            hasNullKey = false;
            nullKeyValue = default;
            dictionary.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            if (item.Key == null)
            {
                if (hasNullKey)
                {
                    // When the pair's value is null, a match needs a stored null value; otherwise
                    // the pair's value Equals decides. For example, a stored null with a pair
                    // value of null gives true.
                    return item.Value != null ? item.Value.Equals(nullKeyValue) : nullKeyValue == null;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The inner dictionary's pair lookup matches both the key and the value.
                return dictionary.Contains(item);
            }
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            dictionary.CopyTo(array, arrayIndex);
            if (hasNullKey)
            {
                // The null-key pair goes right after the inner entries. With arrayIndex 2 and
                // three inner entries it lands at index 5, so the array needs room for Count items
                // from arrayIndex. default(TKey) is null here because null keys only reach this
                // path for reference or nullable key types.
                array[arrayIndex + dictionary.Count] = new KeyValuePair<TKey, TValue>(default(TKey), nullKeyValue);
            }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            if (item.Key == null)
            {
                // Reusing Contains means the entry is removed only when the pair's value matches
                // as well.
                if (Contains(item))
                {
                    hasNullKey = false;
                    nullKeyValue = default;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return dictionary.Remove(item);
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // This is an iterator, so state is read while enumerating; changing the inner
            // dictionary mid-enumeration makes its enumerator throw InvalidOperationException.
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                yield return pair;
            }

            if (hasNullKey)
            {
                yield return new KeyValuePair<TKey, TValue>(default(TKey), nullKeyValue);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A read-only live view of the owner's keys; every mutating member throws
        /// NotSupportedException.
        /// </summary>
        private class KeyCollection<TCollectionKey, TCollectionValue> : ICollection<TCollectionKey>
        {
            private NullKeyDictionary<TCollectionKey, TCollectionValue> owner;

            public KeyCollection(NullKeyDictionary<TCollectionKey, TCollectionValue> nullKeyDictionary)
            {
                owner = nullKeyDictionary;
            }

            public int Count
            {
                get
                {
                    // Starts from the inner key count and adds one for the null key, which equals
                    // the owner's Count.
                    int count = owner.dictionary.Keys.Count;
                    if (owner.hasNullKey)
                    {
                        count++;
                    }

                    return count;
                }
            }

            public bool IsReadOnly => true;

            public void Add(TCollectionKey item)
            {
                throw new NotSupportedException();
            }

            public void Clear()
            {
                throw new NotSupportedException();
            }

            public bool Contains(TCollectionKey item)
            {
                if (item == null)
                {
                    // A null item can only match the null key, so the flag alone answers.
                    return owner.hasNullKey;
                }
                else
                {
                    return owner.dictionary.Keys.Contains(item);
                }
            }

            public void CopyTo(TCollectionKey[] array, int arrayIndex)
            {
                owner.dictionary.Keys.CopyTo(array, arrayIndex);
                if (owner.hasNullKey)
                {
                    // Puts the null key after the inner keys, matching the dictionary's CopyTo
                    // order.
                    array[arrayIndex + owner.dictionary.Keys.Count] = default(TCollectionKey);
                }
            }

            public bool Remove(TCollectionKey item)
            {
                throw new NotSupportedException();
            }

            public IEnumerator<TCollectionKey> GetEnumerator()
            {
                foreach (TCollectionKey key in owner.dictionary.Keys)
                {
                    yield return key;
                }

                if (owner.hasNullKey)
                {
                    // Yields the null key last, so keys line up with the values view and the pair
                    // enumeration.
                    yield return default(TCollectionKey);
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// A read-only live view of the owner's values. Values may repeat, and the null-key value
        /// is listed last.
        /// </summary>
        private class ValueCollection<TCollectionKey, TCollectionValue> : ICollection<TCollectionValue>, System.Collections.Generic.IEnumerable<TCollectionValue>, System.Collections.IEnumerable
        {
            private NullKeyDictionary<TCollectionKey, TCollectionValue> owner;

            public ValueCollection(NullKeyDictionary<TCollectionKey, TCollectionValue> nullKeyDictionary)
            {
                owner = nullKeyDictionary;
            }

            public int Count
            {
                get
                {
                    int count = owner.dictionary.Values.Count;
                    if (owner.hasNullKey)
                    {
                        count++;
                    }

                    return count;
                }
            }

            public bool IsReadOnly => true;

            public void Add(TCollectionValue item)
            {
                throw new NotSupportedException();
            }

            public void Clear()
            {
                throw new NotSupportedException();
            }

            public bool Contains(TCollectionValue item)
            {
                // Checks the inner values first, then the null-key value with the default equality
                // comparer, but only while that entry exists. A stale default in nullKeyValue
                // therefore never matches.
                return owner.dictionary.Values.Contains(item) || owner.hasNullKey && EqualityComparer<TCollectionValue>.Default.Equals(owner.nullKeyValue, item);
            }

            public void CopyTo(TCollectionValue[] array, int arrayIndex)
            {
                owner.dictionary.Values.CopyTo(array, arrayIndex);
                if (owner.hasNullKey)
                {
                    // Uses the same slot as the dictionary's CopyTo: arrayIndex plus the inner
                    // entry count.
                    array[arrayIndex + owner.dictionary.Values.Count] = owner.nullKeyValue;
                }
            }

            public bool Remove(TCollectionValue item)
            {
                throw new NotSupportedException();
            }

            public IEnumerator<TCollectionValue> GetEnumerator()
            {
                foreach (TCollectionValue value in owner.dictionary.Values)
                {
                    yield return value;
                }

                if (owner.hasNullKey)
                {
                    // Appended last only while the null-key entry exists, so Count and the
                    // enumerated item count agree.
                    yield return owner.nullKeyValue;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    #endregion
}
