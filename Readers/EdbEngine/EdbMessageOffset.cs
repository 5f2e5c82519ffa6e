/*
 * Holds where one record lies, as page number, offset within the page, size and flag, together
 * with its message type and table name. DBHash writes these fields to EDBMESSAGEOFFSET columns and
 * reads them back in the same order.
 */
using System;

namespace EdbEngine
{
    [Serializable]
    public class EdbMessageOffset
    {
        internal int m_PageNo;
        /// <summary>
        /// Offset, flag and size are shorts; DBHash widens them to int for storage.
        /// </summary>
        internal short m_recOffset;
        internal short m_valFlag;
        internal short m_recSize;
        internal string m_MessageType;
        internal string m_TableName;

        public EdbMessageOffset()
        {
        }

        public EdbMessageOffset(int m_PageNo, short m_recOffset, short m_valFlag, short m_recSize, string m_MessageType, string m_TableName)
        {
            this.m_PageNo = m_PageNo;
            this.m_recOffset = m_recOffset;
            this.m_valFlag = m_valFlag;
            this.m_recSize = m_recSize;
            this.m_MessageType = m_MessageType;
            this.m_TableName = m_TableName; 
        }
    }
}
