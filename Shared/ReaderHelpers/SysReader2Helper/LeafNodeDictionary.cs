using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// The readers' keyed store of folders, items and attachment entries (kept with the reader's saved
    /// state); walked with its PrinoVexDictEnum.
    /// </summary>
    [Serializable]
    public class LeafNodeDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> m_objDict = new Dictionary<TKey, TValue>();

        public int Count
        {
            get { lock (m_objDict) { return m_objDict.Count; } }
        }

        /// <summary>The value under the key, or the type's default when there is none.</summary>
        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                TryGetValue(key, out value);
                return value;
            }
            set
            {
                lock (m_objDict) { m_objDict[key] = value; }
            }
        }

        public void Add(TKey key, TValue value)
        {
            lock (m_objDict) { m_objDict.Add(key, value); }
        }

        public bool ContainsKey(TKey key)
        {
            lock (m_objDict) { return m_objDict.ContainsKey(key); }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (m_objDict) { return m_objDict.TryGetValue(key, out value); }
        }

        public bool Remove(TKey key)
        {
            lock (m_objDict) { return m_objDict.Remove(key); }
        }

        public void Clear()
        {
            lock (m_objDict) { m_objDict.Clear(); }
        }

        /// <summary>An enumerator over a snapshot of the entries, positioned before the first.</summary>
        public PrinoVexDictEnum<TKey, TValue> GetEnumerator()
        {
            lock (m_objDict) { return new PrinoVexDictEnum<TKey, TValue>(new List<KeyValuePair<TKey, TValue>>(m_objDict)); }
        }
    }

    /// <summary>Walks the entries of a LeafNodeDictionary; Current is the KeyValuePair.</summary>
    [Serializable]
    public class PrinoVexDictEnum<TKey, TValue> : IEnumerator
    {
        private readonly List<KeyValuePair<TKey, TValue>> m_objEntries;
        private int m_iIndex = -1;

        public PrinoVexDictEnum(List<KeyValuePair<TKey, TValue>> p_objEntries)
        {
            m_objEntries = p_objEntries;
        }

        public object Current
        {
            get { return m_objEntries[m_iIndex]; }
        }

        public bool MoveNext()
        {
            if (m_iIndex + 1 >= m_objEntries.Count)
            {
                m_iIndex = m_objEntries.Count;
                return false;
            }
            m_iIndex++;
            return true;
        }

        public void Reset()
        {
            m_iIndex = -1;
        }
    }
}
