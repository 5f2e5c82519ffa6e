/*
 * Holds one tagged column's tag ID, offset and tag flag with its presence marker; the constructor
 * zeroes all four fields.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    internal class EdbTaggedColumn
    {
        internal UInt16 m_ui16TagID;
        internal UInt16 m_ui16Offset;
        internal bool m_blTagFlgPresent;
        internal Int32 m_intTagFlagId;
        internal EdbTaggedColumn()
        {
            m_ui16TagID = 0;
            m_ui16Offset = 0;
            m_intTagFlagId = 0;
            m_blTagFlgPresent = false;
        }
    }
}
