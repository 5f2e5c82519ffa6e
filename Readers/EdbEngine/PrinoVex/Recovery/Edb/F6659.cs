/*
 * Parses fragment pointers given as hex strings into fragment tables, and describes a column by
 * name and type. F6659 and F3701 hold identical code. Init turns the hex text into bytes through
 * the application helper and, when any bytes result, passes them to GetFragments. GetFragments
 * reads a 24-byte header of three UInt64 values (total size, fragment count and one more value),
 * then one 24-byte record per fragment: size, offset and 8 skipped bytes. Both methods report
 * failure as false and log the exception instead of throwing it.
 */
using System;
using System.IO;

namespace PrinoVex.Recovery.Edb
{
    class F6659
    {
        internal UInt64 m_ui64TotalSize;
        internal UInt64 m_ui64FragmentCnt;
        internal UInt64 m_ui64Unknown;
        internal F6659Fragment[] strtFragment;
 
        private bool GetFragments(ref byte[] p_btFragmentData)
        {
            bool blRetVal = false;
            BinaryReader rder = null;

            try
            {
                rder = new BinaryReader(new MemoryStream(p_btFragmentData));

                // BinaryReader reads little-endian, so the header bytes must be stored in that
                // order.
                m_ui64TotalSize = rder.ReadUInt64();
                m_ui64FragmentCnt = rder.ReadUInt64();
                m_ui64Unknown = rder.ReadUInt64();

                long lRemaining = rder.BaseStream.Length - rder.BaseStream.Position;
                // Adding 8 lets the last record lack its trailing 8 skipped bytes. For example, 40
                // bytes left gives (40 + 8) / 24 = 2 fragments allowed, and the second record's 16
                // data bytes end exactly at byte 40. A larger count throws, and the catch below
                // logs it.
                if (m_ui64FragmentCnt > (UInt64)(lRemaining + 8) / 24)
                {
                    throw new InvalidDataException("Fragment count exceeds available fragment data.");
                }
                strtFragment = new F6659Fragment[m_ui64FragmentCnt];
                
                for (int iCtr = 0;iCtr< (int)m_ui64FragmentCnt;iCtr++)
                {
                    strtFragment[iCtr].ui64FragmentSize = rder.ReadUInt64();
                    strtFragment[iCtr].ui64FragmentOffset = rder.ReadUInt64();
                    // The third 8 bytes of each record are stepped over without being stored.
                    rder.BaseStream.Seek(8, SeekOrigin.Current);
                }
                blRetVal = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (rder != null)
                {
                    // Closing the reader also closes the MemoryStream it wraps.
                    rder.Close();
                    rder = null;
                }
            }
            return blRetVal;
        }

        #region End

        internal bool Init(string p_strFragmentPointer,EdbEngine.ApplicationVariables  p_objAppVar)
        {
            bool blRetVal = false;
            byte[] btTemp = null;

            try
            {
                btTemp = p_objAppVar.m_objHelper.HexStringToByteArray(p_strFragmentPointer);

                // An empty conversion result makes Init return false without parsing, and the
                // fields keep whatever they held before.
                if (btTemp.Length > 0)
                {
                    blRetVal = GetFragments(ref btTemp);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error( ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error( ex.StackTrace);
            }

            return blRetVal;
        } 
        #endregion
    }

    /// <summary>
    /// Same layout, bound check and parsing as F6659, and it also stores its records as
    /// F6659Fragment, so a change to one needs the same change in the other.
    /// </summary>
    class F3701
    {
        internal UInt64 m_ui64TotalSize;
        internal UInt64 m_ui64FragmentCnt;
        internal UInt64 m_ui64Unknown;
        internal F6659Fragment[] strtFragment;
 
        private bool GetFragments(ref byte[] p_btFragmentData)
        {
            bool blRetVal = false;
            BinaryReader rder = null;

            try
            {
                rder = new BinaryReader(new MemoryStream(p_btFragmentData));

                m_ui64TotalSize = rder.ReadUInt64();
                m_ui64FragmentCnt = rder.ReadUInt64();
                m_ui64Unknown = rder.ReadUInt64();

                long lRemaining = rder.BaseStream.Length - rder.BaseStream.Position;
                if (m_ui64FragmentCnt > (UInt64)(lRemaining + 8) / 24)
                {
                    throw new InvalidDataException("Fragment count exceeds available fragment data.");
                }
                strtFragment = new F6659Fragment[m_ui64FragmentCnt];
                
                for (int iCtr = 0;iCtr< (int)m_ui64FragmentCnt;iCtr++)
                {
                    strtFragment[iCtr].ui64FragmentSize = rder.ReadUInt64();
                    strtFragment[iCtr].ui64FragmentOffset = rder.ReadUInt64();
                    rder.BaseStream.Seek(8, SeekOrigin.Current);
                }
                blRetVal = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                if (rder != null)
                {
                    rder.Close();
                    rder = null;
                }
            }
            return blRetVal;
        }

        #region End

        internal bool Init(string p_strFragmentPointer,EdbEngine.ApplicationVariables p_objAppVar)
        {
            bool blRetVal = false;
            byte[] btTemp = null;

            try
            {
                btTemp = p_objAppVar.m_objHelper.HexStringToByteArray(p_strFragmentPointer);

                if (btTemp.Length > 0)
                {
                    blRetVal = GetFragments(ref btTemp);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return blRetVal;
        } 
        #endregion
    }

    class DTField
    { 
        #region Global Variables

        internal string ColName;
        internal string ColType;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor initialises the column name and type
        /// </summary>
        internal DTField(string p_ColName, string p_ColType)
        {
            // These empty-string assignments are overwritten right away, so a null argument still
            // leaves the field null.
            ColName = string.Empty;
            ColType = string.Empty;

            ColName = p_ColName;
            ColType = p_ColType;
        } 
        #endregion 
    }
}
