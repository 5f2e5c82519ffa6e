/*
 * Presents an array of dictionaries as one IEnumerator, yielding each dictionary's KeyValuePair
 * entries in array order and treating the first null slot as the end of the chain. m_iCurrentdict
 * and m_IEnum record how far iteration has reached, and all methods act on the shared array. Every
 * method catches its exceptions, writes message and stack trace to the engine log and carries on,
 * so a failure shows only as a false return or no change.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace PrinoVex.Recovery.Edb
{
    [Serializable]
    class PrinoVexDictEnum<TKey, TValue> : IEnumerator
    {
        private KeyValuePair<TKey, TValue> m_CurrentElement;
        /// <summary>
        /// Enumerator over the dictionary at m_iCurrentdict; null until the first MoveNext creates
        /// it.
        /// </summary>
        internal IEnumerator<KeyValuePair<TKey, TValue>> m_IEnum;
        internal Dictionary<TKey, TValue>[] m_DictArrList;
        internal int m_iCurrentdict;
        /// <summary>
        /// Lists matched to the dictionaries by index; only Clear touches them, skipping missing or
        /// null entries.
        /// </summary>
        internal ArrayList[] m_arlArrayList;
        public PrinoVexDictEnum(Dictionary<TKey, TValue>[] p_dictArray)
        {
            this.m_DictArrList = p_dictArray;
            this.m_iCurrentdict = 0;
        }
        public PrinoVexDictEnum(Dictionary<TKey, TValue>[] p_dictArray,ArrayList[] p_arlLocalkeys)
        {
            this.m_DictArrList = p_dictArray;
            this.m_iCurrentdict = 0;
            this.m_arlArrayList = p_arlLocalkeys;
        }
        // Implements the Current read-only property of IEnumerator.
        public object Current
        {
            get
            {
                // Returns the pair boxed as object; before any successful MoveNext it is the
                // default pair, and after the end it keeps the last one.
                return m_CurrentElement;
            }
        }

        // Implements the MoveNext method of IEnumerator.
        public bool MoveNext()
        {
            bool blnMoveNext = false;
            try
            {
                // The first call opens the enumerator of the current dictionary.
                if (m_IEnum == null && this.m_DictArrList.Length > 0)
                {
                    m_IEnum = m_DictArrList[m_iCurrentdict].GetEnumerator();
                }
                blnMoveNext = m_IEnum.MoveNext();
                // For dictionaries {a}, {} and {b}: once a is used, the first is exhausted, index
                // 1 yields nothing and index 2 yields b; with no later slot or a null slot, false
                // is returned.
                if (!blnMoveNext)
                {
                    // Only advances when a later dictionary exists; it skips empty dictionaries
                    // until one yields an element.
                    while (!blnMoveNext && this.m_DictArrList.Length - this.m_iCurrentdict > 1)
                    {
                        this.m_iCurrentdict++;
                        if (m_DictArrList[m_iCurrentdict] != null)
                        {
                            m_IEnum = m_DictArrList[m_iCurrentdict].GetEnumerator();
                            blnMoveNext = m_IEnum.MoveNext();
                        }
                        else
                            break;
                    }
                }
                if (blnMoveNext)
                {
                    m_CurrentElement = (KeyValuePair<TKey, TValue>)m_IEnum.Current;
                }                
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return blnMoveNext;
        }

        // Implements the Reset method of IEnumerator.
        public void Reset()
        {
            try
            {                
                // Each enumerator made here is replaced by the next; what lasts is the fresh
                // enumerator of the first dictionary at index 0 set below, and Current keeps its
                // old value.
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (m_DictArrList[i] == null)
                        break;
                    if (m_DictArrList[i].Count > 0 && m_DictArrList[i] != null)
                    {
                        m_IEnum = m_DictArrList[i].GetEnumerator();
                        m_IEnum.Reset();
                    }
                }
                if (m_DictArrList.Length > 0 && m_DictArrList[0] != null)
                {
                    m_IEnum = m_DictArrList[0].GetEnumerator();
                    this.m_iCurrentdict = 0;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
        }
        public void Clear()
        {
            try
            {
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (m_DictArrList[i] == null)
                        break;
                    // Clears each dictionary up to the first null one, together with the list at
                    // the same index; m_IEnum and m_iCurrentdict are not reset.
                    m_DictArrList[i].Clear();
                    if (m_arlArrayList != null && i < m_arlArrayList.Length && m_arlArrayList[i] != null)
                        m_arlArrayList[i].Clear();
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
        }
        public bool Remove(TKey key)
        {
            bool blnRemove = false;
            try
            {
                // Removes the key only from the first dictionary in array order that holds it, so
                // a duplicate in a later dictionary stays; returns false if none held it.
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (m_DictArrList[i] == null)
                        break;
                    blnRemove = m_DictArrList[i].Remove(key);
                    if (blnRemove)
                        break;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                return false;
            }
            return blnRemove;
        }
    }
}
