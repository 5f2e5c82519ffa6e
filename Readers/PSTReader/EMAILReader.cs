/*
 * A segmented key/value store spreads entries over an array of ordinary dictionaries, each capped
 * at MAX_LIMIT entries, so one collection can hold more than a single dictionary is allowed to.
 * Add fills the current segment and moves to the next one when it is full, while lookups scan the
 * segments in order until they reach an empty slot. Enumeration, Clear and Remove all go through
 * one shared PrinoVexDictEnum built over the same segment array. Serialize and DeSerialize use a
 * chunked stream layout: a count of chunks, then that many dictionaries of up to 3000 entries
 * each. Exceptions are logged at Debug level and not rethrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using log4net;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using PrinoVex.Recovery.Email.Properties;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Email
{
    #region Exception Messages

    /// <summary>
    /// Fixed message texts for invalid offsets, invalid markers, missing data and corruption found
    /// while reading.
    /// </summary>
    class ExceptionMessages
    {
        internal const string ROOT_PG_OFFSET_INVALID = "Reader : Root page offset is greater than file Size.";
        internal const string BLK_OFFSET_INVALID = "Reader : Block Offset is greater than file Size.";
        internal const string NBT_MARK_INVALID = "Reader : Invalid NBT Marker Found";
        internal const string CRITIAL_ERROR = "Reader : Critical data corruption encountered, recovery may not be 100%.";
        internal const string DIRECT_DATA_ABSENT = "Reader : Direct data  not found ";
    }
    #endregion

    #region LeafNodeDictionary Class

    /// <summary>
    /// Saving and loading normally go through the Serialize and DeSerialize methods below, which
    /// write the entries in chunks.
    /// </summary>
    [Serializable]
    internal class LeafNodeDictionary<TKey, TValue>
    {
        #region Variable
        /// <summary>
        /// Guards TryGetValue and Add, so a lookup never runs while an insert is changing a
        /// segment.
        /// </summary>
        object lockObject = null;
        private static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("LeafNodeDictionary");
        /// <summary>
        /// Segment 0 is created in the constructor, and later slots are created only when the
        /// segment before them reaches MAX_LIMIT. Segments are therefore filled in order, and the
        /// first null slot marks the end of the used segments.
        /// </summary>
        internal Dictionary<TKey, TValue>[] m_DictArrList;
        /// <summary>
        /// This field is static, so every constructor call resets the segment count for all
        /// instances.
        /// </summary>
        internal static int g_iNoOfDicts;
        /// <summary>
        /// A running total kept up to date by Add, Remove, Clear and DeSerialize; Count reports it
        /// without recounting.
        /// </summary>
        internal int m_iTotalCount;
        /// <summary>
        /// The number of entries per chunk when serializing, set to 3000 in the constructor.
        /// </summary>
        private int m_iBufDictSize;
        /// <summary>
        /// The index of the segment that currently receives new entries; it only increases.
        /// </summary>
        private int m_iCount;
        /// <summary>
        /// The single enumerator instance returned by GetEnumerator and used by Serialize, so all
        /// of its callers share one position.
        /// </summary>
        private PrinoVexDictEnum<TKey, TValue> m_SysIEnum;

        /// <summary>
        /// The cap for each segment: 20,000,000 entries.
        /// </summary>
        private static int MAX_LIMIT = 20000000;
        #endregion

        #region Property
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_iTotalCount;
            }
        }

        /// <summary>
        /// A missing key gives default(TValue) instead of throwing, for example null for a
        /// reference type.
        /// </summary>
        public TValue this[TKey key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                TValue _value = default(TValue);
                this.TryGetValue(key, out _value);

                return _value;
            }
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LeafNodeDictionary()
        {
            m_iBufDictSize = 3000;
            m_iTotalCount = 0;

            // A positive manager setting decides the segment count; otherwise 5 segments are used,
            // which gives a capacity of 5 × 20,000,000 = 100,000,000 entries.
            if (PSTReaderManager.g_iDictArrSize > 0)
            {
                g_iNoOfDicts = PSTReaderManager.g_iDictArrSize;
            }
            else
            {
                g_iNoOfDicts = 5;
            }

            m_DictArrList = new Dictionary<TKey, TValue>[g_iNoOfDicts];
            m_DictArrList[0] = new Dictionary<TKey, TValue>();

            m_SysIEnum = new PrinoVexDictEnum<TKey, TValue>(m_DictArrList);

            if (lockObject == null)
            {
                lockObject = new Object();
            }            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool m_bIsFound = false;
            value = default(TValue);
            try
            {
                lock (lockObject)                                           //Added for locking the write operation while search operations are going on
                {
                    // Empty segments are skipped, and the scan stops at the first null slot
                    // because no later slot can be filled.
                    for (int i = 0; i < g_iNoOfDicts; i++)
                    {
                        if (m_DictArrList[i] == null)
                        {
                            break;
                        }

                        if (m_DictArrList[i].Count > 0)
                        {
                            // If the same key sits in more than one segment, the earliest segment
                            // supplies the value.
                            m_bIsFound = m_DictArrList[i].TryGetValue(key, out value);
                            if (m_bIsFound == true)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
                return false;
            }
            return m_bIsFound;
        }
        #region Private Methods
        /// <summary>
        /// this function should not be directly called, this is for internal
        /// use for LeafNodeDictionary.
        /// it functions same with that of ContainsKey.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsKey(TKey key)
        {
            TValue _value = default(TValue);
            bool m_bIsFound = false;
            try
            {
                // Delegates to TryGetValue and throws away the value it finds.
                m_bIsFound = TryGetValue(key, out _value);
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
                return false;
            }
            return m_bIsFound;
        }

        /// <summary>
        /// this function should not be directly called, this is for internal
        /// use for LeafNodeDictionary.
        /// it functions same with that of Add.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(TKey key, TValue value)
        {
            try
            {                
                lock (lockObject)
                {
                    // Dictionary.Add throws on a key that is already in the current segment. The
                    // catch below logs it, and m_iTotalCount stays unchanged because the increment
                    // is skipped.
                    if (m_DictArrList[m_iCount].Count < MAX_LIMIT)
                    {
                        m_DictArrList[m_iCount].Add(key, value);
                    }
                    else
                    {
                        m_objLogFile.Info(m_iCount.ToString() + " Dictionary full..!!");
                        // If m_iCount passes the last slot of the array, the indexing throws. The
                        // exception is logged and the pair is not stored.
                        m_iCount++;

                        if (m_DictArrList[m_iCount] == null)
                        {
                             m_DictArrList[m_iCount] = new Dictionary<TKey, TValue>();
                        }
                        
                        m_DictArrList[m_iCount].Add(key, value);
                    }
                    m_iTotalCount++;
                }                
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrinoVexDictEnum<TKey, TValue> GetEnumerator()
        {
            if (m_SysIEnum != null)
            {
                // Reset runs before the shared instance is returned, so each caller starts from
                // the first entry, but this also moves back any enumeration already in progress.
                m_SysIEnum.Reset();
            }
            return m_SysIEnum;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            try
            {
                // The enumerator holds the segment array and empties it; the running total is then
                // set to zero.
                this.m_SysIEnum.Clear();
                m_iTotalCount = 0;                
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(TKey key)
        {
            bool m_bResult = false;
            try
            {
                // The count is lowered only when a key was really removed, and it never goes below
                // zero.
                m_bResult = m_SysIEnum.Remove(key);
                if ((m_bResult == true) && (m_iTotalCount > 0))
                {
                    m_iTotalCount--;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
                return false;
            }

            return m_bResult;
        }
        #endregion
        /// <summary>
        /// this function should not be directly called, this is for internal
        /// use for LeafNodeDictionary for serialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Serialize(ref FileStream p_fileStream, ref BinaryFormatter p_binForm)
        {
            try
            {
                Dictionary<TKey, TValue> m_Dict = new Dictionary<TKey, TValue>();
                // The chunk count is rounded up. With 7000 entries, 7000 % 3000 = 1000, so 7000 /
                // 3000 + 1 = 3 chunks; with 6000 entries the result is exactly 2.
                int m_iDivResult = m_iTotalCount % m_iBufDictSize;
                int m_iBufDictCnt = 0;
                if (m_iDivResult == 0)
                {
                    m_iBufDictCnt = m_iTotalCount / m_iBufDictSize;
                }
                else
                {
                    m_iBufDictCnt = m_iTotalCount / m_iBufDictSize + 1;
                }
                // This header must come first, because DeSerialize reads it to learn how many
                // dictionaries follow.
                p_binForm.Serialize(p_fileStream, m_iBufDictCnt);

                 
                // The shared enumerator is reset here, so any other caller's position is lost.
                m_SysIEnum.Reset();
                while (m_SysIEnum.MoveNext())
                {
                    m_Dict.Add(m_SysIEnum.m_CurrentElement.Key, m_SysIEnum.m_CurrentElement.Value);                   
                    // Each full chunk of 3000 entries is written and then cleared, so no more than
                    // one chunk is buffered at a time.
                    if (m_Dict.Count == m_iBufDictSize)
                    {
                        p_binForm.Serialize(p_fileStream, m_Dict);
                        m_Dict.Clear();
                    }
                }

                // serialize the rest
                if (m_Dict.Count > 0)
                {
                    p_binForm.Serialize(p_fileStream, m_Dict);
                    m_Dict.Clear();
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
            }
        }
        /// <summary>
        /// this function should not be directly called, this is for internal
        /// use for LeafNodeDictionary for deserialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeSerialize(ref FileStream p_fileStream, ref BinaryFormatter p_binForm)
        {
            try
            {
                // Only the counter is reset: the pairs that are read are added to whatever the
                // segments already hold, starting at segment m_iCount.
                m_iTotalCount = 0;
                // This reads the chunk count that Serialize wrote first.
                int m_iBufDictCnt = (int)p_binForm.Deserialize(p_fileStream);
                Dictionary<TKey, TValue> m_Dict = new Dictionary<TKey, TValue>();
                for (int i = 0; i < m_iBufDictCnt; i++)
                {
                    m_Dict = (Dictionary<TKey, TValue>)p_binForm.Deserialize(p_fileStream);

                    // Add the deserialized objects to this collection.

                    foreach (KeyValuePair<TKey, TValue> _keyvalue in m_Dict)
                    {
                        // The same rule as in Add: when a segment reaches MAX_LIMIT, the next one
                        // is used, and it is created if its slot is empty.
                        if (m_DictArrList[m_iCount].Count < MAX_LIMIT)   
                        {
                            m_DictArrList[m_iCount].Add(_keyvalue.Key, _keyvalue.Value);
                        }
                        else
                        {
                            m_iCount++;
                            if (m_DictArrList[m_iCount] == null)
                            {
                                m_DictArrList[m_iCount] = new Dictionary<TKey, TValue>();
                            }
                            m_DictArrList[m_iCount].Add(_keyvalue.Key, _keyvalue.Value);                            
                        }
                        m_iTotalCount++;
                    }

                    // The chunk is cleared once its entries have been copied into the segments.
                    m_Dict.Clear();
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Debug(e.Message);
                m_objLogFile.Debug(e.StackTrace);
            }
        }
    #endregion
    }
}
