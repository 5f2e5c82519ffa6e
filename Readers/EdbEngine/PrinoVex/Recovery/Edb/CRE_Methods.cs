/*
 * Parses binary recipient blobs from mail and object records and appends each recipient's address
 * or name, followed by ";", to To, CC or BCC targets chosen by a recipient-type code.
 * ExtractRecipients2013 walks length-prefixed entries and hands each one to ReadRecipient_2013,
 * which reads tagged properties for the type, name and address. The ExtractRecipients* methods
 * first find where the recipient list starts, either with a marker search through the helper on
 * p_objAppVar or from a count stored at offset 4. They then read each entry's header, cut out its
 * body and pass it with a flag byte to a TraverseRecord overload that returns a name and an email.
 * Failures are logged through EdbEngine.ObjectHolder.m_objLogFile instead of being thrown, and the
 * bool results report whether at least one entry was parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Compression;

using PrinoVex.Recovery.Edb;
using TORTEZA.SysMessagingItems;

using System.Runtime.ConstrainedExecution;

namespace PrinoVex.Recovery.Edb
{
  /// <summary>
  /// Holds only static methods and no fields, so each call works on its arguments, the helper
  /// reached through p_objAppVar, and the shared logger.
  /// </summary>
  internal class Edb2007Object
  {
    /// <summary>
    /// This function extracts Recepients from Non-MAILITEM message
    /// class in 2013/16
    /// </summary>
    /// <param name="p_btData"></param>
    /// <param name="p_strTo"></param>
    /// <param name="p_strCC"></param>
    /// <param name="p_strBCC"></param>
    /// <param name="p_objAppVar"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ExtractRecepients2013(ref byte[] p_btData, 
      ref string p_strTo,ref string p_strCC, ref string p_strBCC, EdbEngine.ApplicationVariables p_objAppVar)
    {
      #region Variables
      string strMailAddress = "";
      short i16ReadType = 0;
      short i16ReadLength = 0;
      ushort i16ValueLen = 0;
      byte[] btTempVal = null;

      MemoryStream mmStream = null;
      BinaryReader binReader = null;
      #endregion



      // The ref array is read but never reassigned, so the caller's buffer is left as it was.
      mmStream = new MemoryStream(p_btData);
      binReader = new BinaryReader(mmStream);

      // The first byte is skipped; the byte after it is the number of recipient entries, so a blob
      // starting 00 03 holds three entries.
      mmStream.Position = mmStream.Position + 1;
      i16ReadType = binReader.ReadByte();

      // Counts down once per entry, so a count of 0 reads nothing and leaves the three strings
      // unchanged.
      for ( ; i16ReadType > 0; i16ReadType --)
      {
        // The low four bits of each entry's lead byte choose the width of the length prefix that
        // follows: 1, 2 or 4 bytes. For example, 0x12 & 0xF = 2 reads a little-endian UInt16.
        // Other values read no prefix at all.
        switch (System.Convert.ToInt16(binReader.ReadByte().ToString()) & 0xF)
        {
          case 1:
            {
              // The ToString and ToInt16 round trip gives back the same byte value, 0 to 255.
              i16ValueLen =(UInt16)System.Convert.ToInt16(binReader.ReadByte().ToString());
              break;
            }
          case 2:
            {
              i16ValueLen =binReader.ReadUInt16();
              break;
            }
          case 4:
            {
              // Only the low 16 bits of a 4-byte length survive the cast, so 0x00010004 becomes 4.
              i16ValueLen =(UInt16)binReader.ReadUInt32();
              break;
            }
        }

        btTempVal = new byte[i16ValueLen];
        // ReadBytes returns a new array and gives fewer bytes than asked for when the stream ends
        // first, so a truncated blob yields a short final entry rather than an exception.
        btTempVal = binReader.ReadBytes (i16ValueLen);
        // The return value is the recipient type code read from the entry, and strMailAddress gets
        // the formatted name and address.
        i16ReadLength = ReadRecipient_2013 (btTempVal, out strMailAddress, p_objAppVar);

        // Type 1 goes to To, 2 to CC and 3 to BCC, each with a trailing ";", so two To entries
        // give "a;b;". Code 0, which means the entry had no type property, and any other code drop
        // the address.
        switch(i16ReadLength)
        {
          case 1:
            p_strTo = p_strTo + strMailAddress + ";";
            break;
          case 2:
            p_strCC = p_strCC + strMailAddress + ";";
            break;
          case 3:
            p_strBCC = p_strBCC + strMailAddress + ";";
            break;
            
          default:
            break;
        }
      }

    }

    /// <summary>
    /// This function reads one recipient record and returns its recipient type
    /// </summary>
    /// <param name="p_btRecord"></param>
    /// <param name="p_strRecepient"></param>
    /// <param name="p_objAppVar"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static short ReadRecipient_2013 (byte[] p_btRecord, 
      out string p_strRecepient, EdbEngine.ApplicationVariables p_objAppVar)
    {
      #region variablels declaration
      // Stays 0 when the record has no 0x0C15 property, which makes ExtractRecipients2013 discard
      // the recipient.
      short i16RecType = 0;
      ushort i16PropCount = 0;
      MemoryStream mmstream;
      BinaryReader binreader;

      ushort i16PropTag1 = 0;
      ushort i16PropType = 0;  
      ushort i16Compare = 0;
      // Holds the last 32-bit value read at a 0x1818 marker and keeps its value across iterations,
      // so the type property takes whatever was read most recently.
      uint intRead = 0;

      string strCName = "";
      string strMTipo = "";

      string stringTemp = "";

      TORTEZA.SysMessagingItems.Recurrence recurrenceObject = new Recurrence();

      #endregion

      mmstream = new MemoryStream (p_btRecord);
      binreader = new BinaryReader (mmstream);
      // Starts empty so that a record with neither a name nor an address yields an empty string.
      p_strRecepient = "";
      // A 6-byte header comes before the property count, which is a UInt16 at offset 6.
      mmstream.Position = mmstream.Position + 6;

      // Each pass handles one property until the count reaches zero.
      for (i16PropCount = binreader.ReadUInt16(); i16PropCount > 0; i16PropCount--)
      {
        try
        {
          // The helper picks the position where the next property starts before the property is
          // read.
          mmstream.Position = p_objAppVar.m_objHelper.GetNextValidPosition(binreader);
          // Each property starts with three UInt16 values: a marker, the property type, and a
          // third value whose meaning depends on the marker.
          i16Compare = binreader.ReadUInt16();
          i16PropType = binreader.ReadUInt16();
          i16PropTag1 = binreader.ReadUInt16();

          // For a 0x1818 marker the stream steps back 2 bytes, so the third UInt16 plus the next
          // two bytes are reread as one UInt32. For example, 05 00 00 00 gives intRead 5, and the
          // property then ends 8 bytes after it began.
          if (i16Compare == 0x1818)
          {
            binreader.BaseStream.Position = binreader.BaseStream.Position - 2;
            intRead = binreader.ReadUInt32();
          }
          else if (i16Compare == 0x4848)
          {
             // For a 0x4848 marker the third UInt16 is passed with the whole record to the helper,
             // which returns a string in stringTemp. This call works on p_btRecord and not on
             // binreader, so the stream position is unchanged.
             p_objAppVar.m_objHelper.ReadRecord(p_btRecord, (uint)i16PropTag1, out stringTemp);
          }
        
          // stringTemp also keeps its value across iterations, so the name and address cases take
          // the string from the most recent 0x4848 property.
          switch (i16PropType)
          {
            // The recipient type is intRead cut down to Int16.
            case 0x0C15:
              {
                  // Recipient type
                  i16RecType = (Int16)intRead;
                  break;
              }
            // Both property types fill the name; if both are present, the later one wins.
            case 0x3001:
            case 0x3A20:
              {
                // To Get the Name
                strCName = stringTemp;
                break;
              }
            // Fills the address part used when the result is built below.
            case 0x39FE:
              {
                // To Get the Mail address
                strMTipo = stringTemp;
                break;
              }
            default:
                break;
          }
        }
        catch (Exception p_ExceptionObj)
        {
          // A failing property is logged and the loop goes on to the next one, so one bad property
          // does not lose the whole recipient.
          EdbEngine.ObjectHolder.m_objLogFile.Error(p_ExceptionObj.Message);
          EdbEngine.ObjectHolder.m_objLogFile.Error(p_ExceptionObj.StackTrace);
        }

        // Non-0x1818 properties skip 2 more bytes, so every property takes 8 bytes, the same as
        // the 0x1818 path whose 32-bit read already ended there.
        if (i16Compare != 0x1818)
        {
          binreader.BaseStream.Position = binreader.BaseStream.Position + 2;
        }
        
      }

      // Output shapes: name only gives "Name", address only gives "addr", and both give
      // "Name<addr>".
      if (!string.IsNullOrEmpty(strCName))
      {
        p_strRecepient = strCName;
      }

      if (!string.IsNullOrEmpty(strMTipo))
      {
        if (string.IsNullOrEmpty(strCName))
        {
          p_strRecepient = strMTipo;
        }
        else
        {
          p_strRecepient = p_strRecepient + "<" + strMTipo + ">";
        }
      }

      return i16RecType;
    }

    /// <summary>
    /// This function reads the email items recipients
    /// For old .net versions
    /// </summary>
    /// <param name="p_btData"></param>
    /// <param name="p_emailItem"></param>
    /// <param name="p_objAppVar"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ExtractRecipientsEmailItem_old(ref byte[] p_btData,
      ref TORTEZA.SysMessagingItems.Mail p_emailItem, EdbEngine.ApplicationVariables p_objAppVar)
    {
      #region Variables
      // Stays false unless TraverseRecord accepts at least one entry.
      bool blIsExtracted = false;
      Stream recStream = null;
      BinaryReader recBinReader = null;

      byte[] recTempbyte = null;
      #endregion

      try
      {
        recStream = new MemoryStream(p_btData);
        recBinReader = new BinaryReader(recStream);
        // Header: an Int16 entry count, then an Int16 that is skipped.
        short iNoofRecpt = recBinReader.ReadInt16();        // Record Count
        recBinReader.ReadInt16();                           // Unknown
        // Above value used to determine the data structure version
        #region Search Params
        SearchCriteria sChar;
        // Describes one forward search for the two-byte value 0x1252 that does not reset the
        // position; the helper writes the match offset, or -1, into lPosfound.
        sChar = new SearchCriteria();
        sChar.i16charsTosearch = new short[] { 0x1252 };
        sChar.bIsUnicodeChar = new bool[] { true };
        sChar.bsearchDir = new bool[] { true };
        sChar.bResetPos = new bool[] { false };
        sChar.lPosfound = null;
        #endregion

        // The stream and reader are passed by ref and the search moves the stream position, which
        // is why one of the seeks below always follows.
        p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar);

        int i32Pos = 0;
        // On a match the stream goes to one byte before the matched offset, and that byte is read
        // as the first entry's type.
        if (sChar.lPosfound != null && sChar.lPosfound[0] != -1)
        {
          i32Pos = (int)(sChar.lPosfound[0] - 1);
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Begin);
        }
        else if (sChar.lPosfound != null && sChar.lPosfound[0] == -1)
        {
          recStream.Position = 4;
          i32Pos = recBinReader.ReadInt16() * 4;
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Current);
        }

        // Each entry header is a type byte, 2 skipped bytes, an Int16 length and a flag byte; the
        // length counts the flag byte and everything after it.
        for (int icnt = 0; icnt < iNoofRecpt; icnt++)
        {
          byte iRecType = recBinReader.ReadByte();
          recBinReader.BaseStream.Seek(2, SeekOrigin.Current);
          short iRecLength = recBinReader.ReadInt16();               // Length of the recpient

          byte inoofRecProp = recBinReader.ReadByte();

          // For flags D1, B1 and 91, 3 more bytes are skipped and the body is the length minus
          // those 4 bytes, so a length of 40 gives a 36-byte body.
          if (inoofRecProp == 0xD1 || inoofRecProp == 0xB1 || inoofRecProp == 0x91)
          {
            recBinReader.BaseStream.Seek(3, SeekOrigin.Current);
            recTempbyte = recBinReader.ReadBytes(iRecLength - 3 - 1);   // skip 3 bytes as three were read already
          }
          else if (inoofRecProp == 0xBB || inoofRecProp == 0xDB
            || inoofRecProp == 0x10 || inoofRecProp == 0x9B || inoofRecProp == 0x30)
          {
            byte inoofProp;

            // For the other flags one extra byte is read, and some flag and byte pairs are changed
            // to D1 so that TraverseRecord parses the body on its name and address path.
            inoofProp = recBinReader.ReadByte();
            // && binds tighter than ||, so a second byte of 0x05 turns any flag in this group into
            // D1.
            if (inoofRecProp == 0xDB && inoofProp == 0x01 ||
            inoofProp == 0x05 || (inoofRecProp == 0xBB && inoofProp == 0x01) ||
            (inoofRecProp == 0xDB && inoofProp == 0x00) ||
            (inoofRecProp == 0xDB && inoofProp == 0x04) ||
            (inoofRecProp == 0xBB && inoofProp == 0x04))
            {
              inoofRecProp = 0xD1;
            }

            // The body starts right after the extra byte, so it is the length minus the flag byte
            // and the extra byte.
            recTempbyte = recBinReader.ReadBytes(iRecLength - 1 - 1);
          }
          else if (inoofRecProp == 0x18)
          {                                                                // Name
            // Flag 0x18 is followed by a zero-terminated byte string. iLen counts every byte of
            // it, including the zero, so "ab" plus the zero gives iLen 3, and a length of 30
            // leaves a 26-byte body.
            byte btemp = recBinReader.ReadByte();
            int iLen = 1;

            while (btemp != 0)
            {
              btemp = recBinReader.ReadByte();
              iLen = iLen + 1;
            }

            recTempbyte = recBinReader.ReadBytes(iRecLength - iLen - 1);
          }
          else
          {
            // An unknown flag stops the loop; the rest of the entries are not read, and recipients
            // already appended stay.
            break;
          }
          EdbRecipient recipt;
          recipt = null;
          string Name;
          string Email;
          Name = "";
          Email = "";
          if (TraverseRecord(ref recTempbyte, ref inoofRecProp,
            out Name, out Email, p_objAppVar))
          {
            recipt = new EdbRecipient();
            recipt.strName = Name;
            recipt.strEmail = Email;


            // Type 1, 2 or 3 picks To, CC or BCC; the email is preferred over the name, and each
            // is followed by ";". Entries with other types are parsed but not added.
            switch (iRecType)
            {
              case (0x01):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail))
                  {
                    p_emailItem.To = p_emailItem.To + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.To = p_emailItem.To + recipt.strName + ";";
                    }
                  break;
                }
              case (0x02):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail))
                  {
                    p_emailItem.CC = p_emailItem.CC + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.CC = p_emailItem.CC + recipt.strName + ";";
                    }
                  break;
                }
              case (0x03):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail))
                  {
                    p_emailItem.BCC = p_emailItem.BCC + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.BCC = p_emailItem.BCC + recipt.strName + ";";
                    }
                  break;
                }
            }

            // Set for any accepted entry, including one whose type matched no case.
            blIsExtracted = true;
          }
        }
      }
      catch (Exception ep_Exception)
      {
        // A failure part-way keeps the recipients already appended to p_emailItem, and the method
        // returns whether any entry was accepted before it.
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.Message);
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.StackTrace);
      }
      finally
      {
        // Both the stream and the reader are closed whether the walk finished, broke early or
        // failed.
        if (recStream != null)
        {
          recStream.Close();
          recStream = null;
        }
        if (recBinReader != null)
        {
          recBinReader.Close();
          recBinReader = null;
        }
        recTempbyte = null;

      }
      return blIsExtracted;
    }

    /// <summary>
    /// This function reads the object recipients
    /// For Old .net versions
    /// </summary>
    /// <param name="p_btData"></param>
    /// <param name="p_sTo"></param>
    /// <param name="p_sCC"></param>
    /// <param name="p_sBCC"></param>
    /// <param name="p_objAppVar"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ExtractRecipientsObject(ref byte[] p_btData,
      ref string p_sTo ,ref string p_sCC,ref string p_sBCC, EdbEngine.ApplicationVariables p_objAppVar)
    {
      #region Variables
      // Walks the same entry layout as ExtractRecipientsEmailItem_old but appends to the three ref
      // strings and changes fewer flag combinations to D1.
      bool blIsExtracted = false;
      Stream recStream = null;
      BinaryReader recBinReader = null;

      byte[] recTempbyte = null;
      #endregion

      try
      {
        recStream = new MemoryStream(p_btData);
        recBinReader = new BinaryReader(recStream);
        short iNoofRecpt = recBinReader.ReadInt16();        // Record Count
        recBinReader.ReadInt16();                           // unknown
        // Above value used to determine the data structure version
        #region Search Params
        SearchCriteria sChar;
        sChar = new SearchCriteria();
        sChar.i16charsTosearch = new short[] { 0x1252 };
        sChar.bIsUnicodeChar = new bool[] { true };
        sChar.bsearchDir = new bool[] { true };
        sChar.bResetPos = new bool[] { false };
        sChar.lPosfound = null;
        #endregion

        p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar);

        int i32Pos = 0;
        // The same start-position rule as in the email-item method: one byte before the marker
        // match, or the skip computed from offset 4 when there is no match.
        if (sChar.lPosfound != null && sChar.lPosfound[0] != -1)
        {
          i32Pos = (int)(sChar.lPosfound[0] - 1);
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Begin);
        }
        else if (sChar.lPosfound != null && sChar.lPosfound[0] == -1)
        {
          recStream.Position = 4;
          i32Pos = recBinReader.ReadInt16() * 4;
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Current);
        }

        for (int icnt = 0; icnt < iNoofRecpt; icnt++)
        {
          byte iRecType = recBinReader.ReadByte();
          recBinReader.BaseStream.Seek(2, SeekOrigin.Current);
          // The length covers the flag byte and everything after it, and it decides how many body
          // bytes are cut out below.
          short iRecLength = recBinReader.ReadInt16();               // Length of the recpient

          byte inoofRecProp = recBinReader.ReadByte();

          if (inoofRecProp == 0xD1 || inoofRecProp == 0xB1 || inoofRecProp == 0x91)
          {
            recBinReader.BaseStream.Seek(3, SeekOrigin.Current);
            recTempbyte = recBinReader.ReadBytes(iRecLength - 3 - 1);   // skip 3 bytes as three were read already
          }
          else if (inoofRecProp == 0xBB || inoofRecProp == 0xDB
            || inoofRecProp == 0x10 || inoofRecProp == 0x9B || inoofRecProp == 0x30)
          {
            byte inoofProp;
            inoofProp = recBinReader.ReadByte();
            // Only a DB flag with 0x01, or any flag in this group with 0x05, is changed to D1.
            if (inoofRecProp == 0xDB && inoofProp == 0x01 ||
            inoofProp == 0x05)
            {
              inoofRecProp = 0xD1;
            }

            recTempbyte = recBinReader.ReadBytes(iRecLength - 1 - 1);
          }
          else if (inoofRecProp == 0x18)
          {                                                                // Name
            byte btemp = recBinReader.ReadByte();
            int iLen = 1;

            while (btemp != 0)
            {
              btemp = recBinReader.ReadByte();
              iLen = iLen + 1;
            }

            recTempbyte = recBinReader.ReadBytes(iRecLength - iLen - 1);
          }
          else
          {
            // An unknown flag ends the walk, and earlier recipients stay in the strings.
            break;
          }
          EdbRecipient recipt;
          recipt = null;
          string Name;
          string Email;
          Name = "";
          Email = "";
          if (TraverseRecord(ref recTempbyte, ref inoofRecProp,
            out Name, out Email, p_objAppVar))
          {
            recipt = new EdbRecipient();
            recipt.strName = Name;
            recipt.strEmail = Email;


            // As in the email-item version: 1, 2 or 3 picks To, CC or BCC, with the email
            // preferred over the name.
            switch (iRecType)
            {
              case (0x01):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail))
                  {
                    p_sTo = p_sTo + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                  {
                      p_sTo = p_sTo + recipt.strName + ";";
                  }
                  break;
                }
              case (0x02):
                {
                    if (!string.IsNullOrEmpty(recipt.strEmail))
                    {
                        p_sCC = p_sCC + recipt.strEmail + ";";
                    }
                    else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_sCC = p_sCC + recipt.strName + ";";
                    }
                    break;
                }
              case (0x03):
                {
                    if (!string.IsNullOrEmpty(recipt.strEmail))
                    {
                        p_sBCC = p_sBCC + recipt.strEmail + ";";
                    }
                    else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_sBCC = p_sBCC + recipt.strName + ";";
                    }
                    break;
                }
            }

            blIsExtracted = true;
          }
        }
      }
      catch (Exception ep_Exception)
      {
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.Message);
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.StackTrace);
      }
      finally
      {
        if (recStream != null)
        {
          recStream.Close();
          recStream = null;
        }
        if (recBinReader != null)
        {
          recBinReader.Close();
          recBinReader = null;
        }
        recTempbyte = null;

      }
      return blIsExtracted;
    }

    /// <summary>
    /// Check if the string is Auto Encoded / ASCII or not
    /// </summary>
    /// <param name="value"></param>
    /// <returns>If ASCII - return True</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsASCII(string value)
        {
            // UTF-8 byte count equals character count only when every character is in U+0000 to
            // U+007F. "abc" gives 3 == 3, which is true; "é" gives 2 != 1, which is false; an
            // empty string gives true.
            return Encoding.UTF8.GetByteCount(value) == value.Length;
        }

    /// <summary>
    /// This Function Reads the Recipient from the Record
    /// </summary>
    /// <param name="p_btRec"></param>
    /// <param name="p_intFlag"></param>
    /// <param name="p_strName"></param>
    /// <param name="p_strEmail"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool TraverseRecord (ref byte[] p_btRec, ref byte p_intFlag, out string p_strName, out string p_strEmail,
        EdbEngine.ApplicationVariables p_objAppVar)
    {
      // Becomes true whenever the flag falls in a handled group, even if the name and email both
      // stay empty.
      bool blIsExtracted = false;
      p_strName = "";
      p_strEmail = "";
      Stream recStream = null;
      BinaryReader recBinReader = null;

      try
      {
        recStream = new MemoryStream(p_btRec);
        recBinReader = new BinaryReader(recStream);

          // Name and address path for flags D1, B1 and 91; ExtractRecipients* change some other
          // flags to D1 so that they come here.
          if (p_intFlag == 0xD1 || p_intFlag == 0xB1 || p_intFlag == 0x91)
          {

          StringBuilder strBld = new StringBuilder();
          // First reads single-byte characters up to a zero byte, so 41 42 00 gives "AB".
          byte btemp = recBinReader.ReadByte();
          while (btemp != 0 && recStream.Position < recStream.Length)
          {
            strBld.Append(Char.ConvertFromUtf32((Int32)btemp));
            btemp = recBinReader.ReadByte();
          }
          p_strName = strBld.ToString();

          strBld.Length = 0;

          // Next reads UTF-16 units up to a zero unit; if the result passes IsASCII, it replaces
          // the byte-string name.
          short iTemp = recBinReader.ReadInt16();
          while (iTemp != 0 && recStream.Position < recStream.Length - 1)
          {
            strBld.Append((char)iTemp);
            iTemp = recBinReader.ReadInt16();
          }
          string s = strBld.ToString();
                    if (IsASCII(s))
                    {
                        p_strName = s;
                    }
          // Set before the address search, so the name is still returned as a success when the
          // address search below fails.
          blIsExtracted = true;
          try
          {
              // Saved so that the fallback below can restart from the point right after the name.
              long lPos = recBinReader.BaseStream.Position;
              if (recStream.Position < recStream.Length - 1)
              {
                  iTemp = recBinReader.ReadInt16();
              }
              // If the next Int16 is not 0x0C, one zero-terminated wide run is skipped and the
              // Int16 after it is checked for 0x0C instead.
              if (iTemp != 0x0C)
              {
                  while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                  {
                      iTemp = recBinReader.ReadInt16();
                  }
                  if (recStream.Position < recStream.Length - 1)
                  {
                      iTemp = recBinReader.ReadInt16();
                  }
              }

                  // After 0x0C, 9 bytes are skipped when more than 8 remain and a wide string is
                  // read. If it has no "@", the next wide string is tried; the result is
                  // lowercased and cleared if it still has no "@".
                  if (iTemp == 0x0C)
                  {
                      if (recStream.Position < recStream.Length - 8)
                      {
                          recBinReader.BaseStream.Seek(9, SeekOrigin.Current);
                      }
                      strBld.Length = 0;
                      iTemp = 0;
                      if (recStream.Position < recStream.Length - 1)
                      {
                          iTemp = recBinReader.ReadInt16();
                      }
                      while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                      {
                          strBld.Append((char)iTemp);
                          iTemp = recBinReader.ReadInt16();
                      }
                      p_strEmail = strBld.ToString();
                      if (!p_strEmail.Contains("@"))
                      {
                          strBld.Length = 0;
                          iTemp = recBinReader.ReadInt16();
                          while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                          {
                              strBld.Append((char)iTemp);
                              iTemp = recBinReader.ReadInt16();
                          }
                          p_strEmail = strBld.ToString();
                      }

                      p_strEmail = p_strEmail.ToLower();
                      if (!p_strEmail.Contains("@"))
                      {
                          p_strEmail = "";
                      }
                  }
                  // Fallback: from lPos, skip 7 bytes, read an Int16 length, skip that many bytes
                  // and read a wide string. A length of 10 puts the string at lPos + 19. It is
                  // kept only if it contains "@".
                  if (p_strEmail == "")
                  {
                      recBinReader.BaseStream.Position = lPos;
                      recBinReader.BaseStream.Position += 7;
                      int iLength = 0;
                      if (recStream.Position < recStream.Length - 1)
                      {
                          iLength = recBinReader.ReadInt16();
                      }
                      recBinReader.BaseStream.Position += iLength;
                      if (recStream.Position < recStream.Length - 1)
                      {
                          iTemp = recBinReader.ReadInt16();
                      }
                      strBld.Length = 0;
                      while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                      {
                          strBld.Append((char)iTemp);
                          iTemp = recBinReader.ReadInt16();
                      }
                      p_strEmail = strBld.ToString();
                      if (!p_strEmail.Contains("@"))
                      {
                          p_strEmail = "";
                      }
                  }
          }
          catch (Exception ep_Exception)
          {
              // Failures in the address search are logged as Info and do not undo the success
              // already recorded.
              EdbEngine.ObjectHolder.m_objLogFile.Info(ep_Exception.Message);
              EdbEngine.ObjectHolder.m_objLogFile.Info(ep_Exception.StackTrace.ToString());
          }
        }

        // Sometimes the property record flags are differnt
        // Select in the below conditions

        if (p_intFlag == 0x18 || p_intFlag == 0xBB || p_intFlag == 0xDB ||
          p_intFlag == 0x10 || p_intFlag == 0x9B  || p_intFlag == 0x30)
        {

          // A separate block and not an else, entered for flags 18, BB, DB, 10, 9B and 30: the
          // body is first read as a wide string and taken as the email, lowercased only if it
          // contains "@".
          StringBuilder strBld = new StringBuilder();
          long lPos = recBinReader.BaseStream.Position;
          Int16 iTemp = -1;
          if (recStream.Position < recStream.Length - 1)
          {
              iTemp = recBinReader.ReadInt16();
          }
          while (iTemp != 0 && recStream.Position < recStream.Length - 1)
          {
            strBld.Append((char)iTemp);
            iTemp = recBinReader.ReadInt16();
          }
          p_strEmail = strBld.ToString();
          if (p_strEmail.Contains("@"))
          {
            p_strEmail = p_strEmail.ToLower();
          }
          // Two forward searches for 0x40, the ASCII code of '@', one as a two-byte unit and one
          // as a single byte; both move the stream, so lPos is needed below.
          SearchCriteria sChar,sChar1;
          sChar = new SearchCriteria();
          sChar.i16charsTosearch = new short[] { 0x40 };
          sChar.bIsUnicodeChar = new bool[] { true };
          sChar.bsearchDir = new bool[] { true };
          sChar.bResetPos = new bool[] { false };
          sChar.lPosfound = null;
          p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar);
          sChar1 = new SearchCriteria();
          sChar1.i16charsTosearch = new short[] { 0x40 };
          sChar1.bIsUnicodeChar = new bool[] { false };
          sChar1.bsearchDir = new bool[] { true };
          sChar1.bResetPos = new bool[] { false };
          sChar1.lPosfound = null;
          p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar1);
          // When the wide read gave no "@" but both searches found one, the body is read again
          // from lPos as a single-byte string and lowercased. The check reads lPosfound[0]
          // directly and expects the helper to fill it.
          if (!p_strEmail.Contains("@") && sChar.lPosfound[0] != -1 && sChar1.lPosfound[0] != -1)
          {
            recBinReader.BaseStream.Position = lPos;
            strBld.Length = 0;
            byte btTemp = 0;
            if (recStream.Position < recStream.Length)
            {
                btTemp = recBinReader.ReadByte();
            }
            while (btTemp != 0 && recStream.Position < recStream.Length)
            {
              strBld.Append(Char.ConvertFromUtf32((Int32)btTemp));
              btTemp = recBinReader.ReadByte();
            }
            p_strEmail = strBld.ToString();
            p_strEmail = p_strEmail.ToLower();
          }
          blIsExtracted = true;
        }
      }
      catch (Exception ep_Exception)
      {
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.Message);
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.StackTrace);
      }
      finally
      {
        // Closes the stream and reader on every path, including after a logged failure.
        if (recStream != null)
        {
          recStream.Close();
          recStream = null;
        }

        if (recBinReader != null)
        {
          recBinReader.Close();
          recBinReader = null;
        }

      }

      return blIsExtracted;
    }

    /// <summary>
    /// Variant used by ExtractRecipientsEmailItem. It also takes a marker byte and returns a type
    /// string, handles flags BB and DB in both blocks, and scans the body for the first run that
    /// contains "@" before trying the address rules of the other overload.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] 
      private static bool TraverseRecord(ref byte[] p_btRec, ref byte p_intFlag,byte p_EmailMarker, out string p_strName, out string p_strEmail,out string p_strType,
        EdbEngine.ApplicationVariables p_objAppVar)
    {
      bool blIsExtracted = false;
      p_strName = "";
      p_strEmail = "";
      p_strType = "";
      try
      {
        Stream recStream = new MemoryStream(p_btRec);
        BinaryReader recBinReader = new BinaryReader(recStream);

        //D1-DISPLAY NAME,B1-DISPLAY NAME W/O ADDRESS,91-ONLY EX ADDRESS
        //BB - FOR X500 ADDRESS
        //DB - IN SOME CASES FOR X500 IT WILL BE TAKEN AS DB
        if (p_intFlag == 0xD1 || p_intFlag == 0xB1 || p_intFlag == 0x91 || p_intFlag==0xBB || p_intFlag==0xDB)
        {
          #region Displayname To Email Name
          // Reads the name the same way as the other overload: a zero-terminated byte string,
          // replaced by the following wide string when that one is all ASCII.
          StringBuilder strBld = new StringBuilder();
          byte btemp = recBinReader.ReadByte();
          while (btemp != 0 && recStream.Position < recStream.Length)
          {
            strBld.Append(Char.ConvertFromUtf32((Int32)btemp));
            btemp = recBinReader.ReadByte();
          }
          p_strName = strBld.ToString();

          strBld.Length = 0;

          short iTemp = recBinReader.ReadInt16();
          while (iTemp != 0 && recStream.Position < recStream.Length - 1)
          {
            strBld.Append((char)iTemp);
            iTemp = recBinReader.ReadInt16();
          }
          string s = strBld.ToString();
                    if (IsASCII(s))
                    {
                        p_strName = s;
                    }
          #endregion

          #region check Emp is == p_strName
          // check if Emp name is hava a = '@'
          if (p_strName.Contains("@"))
          {
            // A name that holds "@" is really an address, so the next wide string is read and used
            // as the name.
            strBld.Length = 0;
            iTemp = recBinReader.ReadInt16();
            while (iTemp != 0 && recStream.Position < recStream.Length - 1)
            {
              strBld.Append((char)iTemp);
              iTemp = recBinReader.ReadInt16();
            }
            p_strName = strBld.ToString();
          }
          #endregion

          #region Email Address Extraction
          // Added For Exchange Offlinline dlb file extraction
          // Recpt Email extraction logic
          // Have a '@'
          strBld = new StringBuilder();
          // Saved and restored after the scan, so the default logic below starts reading right
          // after the name.
          long lPos = recBinReader.BaseStream.Position;
          while (recStream.Position < recStream.Length - 1)
          {
            try
            {
              strBld.Remove(0, strBld.Length);
              // Each pass reads one Int16. A value above 0xFF makes the reader step back one byte
              // to fix the alignment, and if it is still above 0xFF, a zero-terminated byte run is
              // skipped.
              if (recStream.Position < recStream.Length - 1)
                iTemp = recBinReader.ReadInt16();
              if (recStream.Position == recStream.Length)
                break;
            if (iTemp > 0xFF)
            {
              recBinReader.BaseStream.Position -= 1;
              iTemp = recBinReader.ReadInt16();
              if (iTemp > 0xFF)
              {
                byte btemp1 = recBinReader.ReadByte();
                while (btemp1 != 0 && recStream.Position < recStream.Length - 1)
                {
                  btemp1 = recBinReader.ReadByte();
                }
              }
            }
            // Collects units between 0x01 and 0xFE until a zero or an out-of-range unit appears,
            // so 41 00 40 00 42 00 00 00 gives "A@B"; the outer loop goes on until a run holds "@"
            // or the data ends.
            while (iTemp != 0 && recStream.Position < recStream.Length - 1
              && (iTemp > 0x00 && iTemp < 0xFF))
            {
                try
                {
                    strBld.Append((char)iTemp);
                    iTemp = recBinReader.ReadInt16();
                }
                catch
                {
                    break;
                }
            }

              if (strBld.ToString().Contains("@"))
              {
                p_strEmail = strBld.ToString();
                if (p_strEmail.Contains(":"))
                {
                  int iStart = p_strEmail.LastIndexOf(":");
                  p_strEmail = p_strEmail.Remove(0, iStart + 1);
                }
                p_strEmail = p_strEmail.Trim();
               break;
              }
            }
            catch
            {
              break;
            }
          }
          recBinReader.BaseStream.Position = lPos;
          #endregion

          // Returns at once when a name or an email was found. This also skips the second block
          // for BB and DB flags, so p_strType stays empty for them.
          if (!string.IsNullOrEmpty(p_strName) || !string.IsNullOrEmpty(p_strEmail))
          {
            return true;
          }
          // Reached only when both the name and the email are empty, and the old address rules are
          // then tried.
          blIsExtracted = true;

          #region Try with Defautl Logic

          // Same steps as the other overload: look for 0x0C, read up to two wide strings,
          // otherwise use the length-skip fallback from lPos1; an address is kept only if it has
          // "@".
          try
          {
            long lPos1 = recBinReader.BaseStream.Position;
            if (recStream.Position < recStream.Length - 1)
            {
                iTemp = recBinReader.ReadInt16();
            }
            if (iTemp != 0x0C)
            {
                while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                {
                    iTemp = recBinReader.ReadInt16();
                }
                if (recStream.Position < recStream.Length - 1)
                {
                    iTemp = recBinReader.ReadInt16();
                }
            }

                if (iTemp == 0x0C)
                {
                    if (recStream.Position < recStream.Length - 8)
                    {
                        recBinReader.BaseStream.Seek(9, SeekOrigin.Current);
                    }
                    strBld.Length = 0;
                    iTemp = 0;
                    if (recStream.Position < recStream.Length - 1)
                    {
                        iTemp = recBinReader.ReadInt16();
                    }
                    while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                    {
                        strBld.Append((char)iTemp);
                        iTemp = recBinReader.ReadInt16();
                    }
                    p_strEmail = strBld.ToString();
                    if (!p_strEmail.Contains("@"))
                    {
                        strBld.Length = 0;
                        iTemp = recBinReader.ReadInt16();
                        while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                        {
                            strBld.Append((char)iTemp);
                            iTemp = recBinReader.ReadInt16();
                        }
                        p_strEmail = strBld.ToString();
                    }

                    p_strEmail = p_strEmail.ToLower();
                    if (!p_strEmail.Contains("@"))
                    {
                        p_strEmail = "";
                    }
                }
                if (p_strEmail == "")
                {
                    recBinReader.BaseStream.Position = lPos1;
                    recBinReader.BaseStream.Position += 7;
                    int iLength = 0;
                    if (recStream.Position < recStream.Length - 1)
                    {
                        iLength = recBinReader.ReadInt16();
                    }
                    recBinReader.BaseStream.Position += iLength;
                    if (recStream.Position < recStream.Length - 1)
                    {
                        iTemp = recBinReader.ReadInt16();
                    }
                    strBld.Length = 0;
                    while (iTemp != 0 && recStream.Position < recStream.Length - 1)
                    {
                        strBld.Append((char)iTemp);
                        iTemp = recBinReader.ReadInt16();
                    }
                    p_strEmail = strBld.ToString();
                    if (!p_strEmail.Contains("@"))
                    {
                        p_strEmail = "";
                    }
                }
              
          }
          catch (Exception ep_Exception)
          {
            // Failures in this fallback are logged at Debug and still return the success set
            // above.
            EdbEngine.ObjectHolder.m_objLogFile.Debug(ep_Exception.Message);
            EdbEngine.ObjectHolder.m_objLogFile.Debug(ep_Exception.StackTrace.ToString());
          }
          #endregion
        }

        #region Longdata Setting
        // Sometimes the property record flags are differnt
        // Select in the below conditions

        if (p_intFlag == 0x18 || p_intFlag == 0xBB || p_intFlag == 0xDB ||
          p_intFlag == 0x10  || p_intFlag == 0x9B   || p_intFlag == 0x30)
        {

          // Block for flags 18, BB, DB, 10, 9B and 30: the body is read as a wide string and taken
          // as the email, lowercased if it contains "@".
          StringBuilder strBld = new StringBuilder();
          long lPos = recBinReader.BaseStream.Position;
          Int16 iTemp = -1;
          if (recStream.Position < recStream.Length - 1)
          {
              iTemp = recBinReader.ReadInt16();
          }
          while (iTemp != 0 && recStream.Position < recStream.Length - 1)
          {
            strBld.Append((char)iTemp);
            iTemp = recBinReader.ReadInt16();
          }
          p_strEmail = strBld.ToString();
          if (p_strEmail.Contains("@"))
          {
            p_strEmail = p_strEmail.ToLower();
          }

          #region Recpt Type 
          // The position is saved so that the reads for the type, which move the stream, can be
          // undone before the searches below.
          long lRecptTypesaveposition = 0;
          try
          {
              lRecptTypesaveposition = recBinReader.BaseStream.Position;


              // The email is converted to UTF-16 bytes, and both it and the record are written as
              // hex text, so that byte sequences can be found with IndexOf; a hex index halved
              // gives the byte offset, for example 20 gives 10.
              byte[] btTemp1 = System.Text.Encoding.Unicode.GetBytes(p_strEmail);
              string sHexRec = BitConverter.ToString(p_btRec).Replace("-", "");
              string sHexEml = BitConverter.ToString(btTemp1).Replace("-", "");
              // The slice of the record from the fixed hex sequence onward is where the type is
              // searched for.
              int iPos1 = sHexRec.IndexOf("2B1FA4BEA310", 0);
              iPos1 /= 2;
              recBinReader.BaseStream.Position = iPos1;
              byte[] btExtraRecord = recBinReader.ReadBytes(p_btRec.Length - (int)recBinReader.BaseStream.Position);
              recBinReader.BaseStream.Position = lRecptTypesaveposition;
              MemoryStream ms = new MemoryStream(btExtraRecord);
              BinaryReader br = new BinaryReader(ms);
              string sHexExtraRecord = BitConverter.ToString(btExtraRecord).Replace("-", "");
              // Finds the email inside the slice and moves past it plus 2 bytes. For example, a
              // 10-byte email at offset 4 gives lExtraPos 16.
              int iPos2 = sHexExtraRecord.IndexOf(sHexEml, 0);
              iPos2 /= 2;
              br.BaseStream.Position = iPos2;
              br.BaseStream.Position += ( sHexEml.Length / 2 );
              br.BaseStream.Position += 2;
              long lExtraPos = br.BaseStream.Position;
              byte[] btExtraRecord1 = br.ReadBytes(btExtraRecord.Length - (int)br.BaseStream.Position);
              string sExtraHexExtraRecord1 = BitConverter.ToString(btExtraRecord1).Replace("-", "");
              // Finds the next copy of the email after lExtraPos. The bytes between are decoded as
              // UTF-16 and become the type, so a second copy 10 bytes later gives a 5-character
              // type, with null characters removed.
              int iPos3 = sExtraHexExtraRecord1.IndexOf(sHexEml, 0);
              iPos3 /= 2;
              br.BaseStream.Position = lExtraPos;
              p_strType = System.Text.Encoding.Unicode.GetString(br.ReadBytes(iPos3));
              if (p_strType.Contains("\0"))
              {
                p_strType = p_strType.Replace("\0", "");
              }
          }
          catch (Exception Ex)
          {
            // On failure the saved position is restored so that the searches below start from the
            // same place as on success.
            recBinReader.BaseStream.Position = lRecptTypesaveposition;
            EdbEngine.ObjectHolder.m_objLogFile.Error("mail type");
            EdbEngine.ObjectHolder.m_objLogFile.Error(Ex.Message);
            EdbEngine.ObjectHolder.m_objLogFile.Error(Ex.StackTrace);
          }
          #endregion

          // Same two '@' searches as in the other overload, followed by a single-byte reread from
          // lPos when the wide read lacked "@".
          SearchCriteria sChar, sChar1;
          sChar = new SearchCriteria();
          sChar.i16charsTosearch = new short[] { 0x40 };
          sChar.bIsUnicodeChar = new bool[] { true };
          sChar.bsearchDir = new bool[] { true };
          sChar.bResetPos = new bool[] { false };
          sChar.lPosfound = null;
          p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar);
          sChar1 = new SearchCriteria();
          sChar1.i16charsTosearch = new short[] { 0x40 };
          sChar1.bIsUnicodeChar = new bool[] { false };
          sChar1.bsearchDir = new bool[] { true };
          sChar1.bResetPos = new bool[] { false };
          sChar1.lPosfound = null;
          p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar1);
          if (!p_strEmail.Contains("@") && sChar.lPosfound[0] != -1 && sChar1.lPosfound[0] != -1)
          {
            recBinReader.BaseStream.Position = lPos;
            strBld.Length = 0;
            byte btTemp = 0;
            if (recStream.Position < recStream.Length)
            {
                btTemp = recBinReader.ReadByte();
            }
            while (btTemp != 0 && recStream.Position < recStream.Length)
            {
              strBld.Append(Char.ConvertFromUtf32((Int32)btTemp));
              btTemp = recBinReader.ReadByte();
            }
            p_strEmail = strBld.ToString();
            p_strEmail = p_strEmail.ToLower();
          }
          blIsExtracted = true;
        }
        #endregion
      }
      catch (Exception ep_Exception)
      {
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.Message);
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.StackTrace);
      }

      // If an exception reaches this point, the method returns whatever blIsExtracted held when it
      // was raised.
      return blIsExtracted;
    }

    /// <summary>
    /// This function reads the email items recipients
    /// </summary>
    /// <param name="p_btData"></param>
    /// <param name="p_emailItem"></param>
    /// <param name="p_objAppVar"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ExtractRecipientsEmailItem(ref byte[] p_btData,
      ref TORTEZA.SysMessagingItems.Mail p_emailItem, EdbEngine.ApplicationVariables p_objAppVar)
    {
      // Stays false unless TraverseRecord accepts at least one entry.
      bool blIsExtracted = false;
        #region Variables
      Stream recStream = null;
      BinaryReader recBinReader = null;

      byte[] recTempbyte = null;
        #endregion

      try
      {
        recStream = new MemoryStream(p_btData);
        recBinReader = new BinaryReader(recStream);
        short iNoofRecpt = recBinReader.ReadInt16();        // Record Count
        recBinReader.ReadInt16();                           // Unknown
        // Above value used to determine the data structure version
        byte PropertyCount = recBinReader.ReadByte();
        #region Search Params
        // PropertyCount is the byte at offset 4 and is passed to TraverseRecord as its marker
        // byte; because of it the marker search starts at offset 5.
        SearchCriteria sChar;
        sChar = new SearchCriteria();
        sChar.i16charsTosearch = new short[] { 0x1252 };
        sChar.bIsUnicodeChar = new bool[] { true };
        sChar.bsearchDir = new bool[] { true };
        sChar.bResetPos = new bool[] { false };
        sChar.lPosfound = null;
        #endregion

        p_objAppVar.m_objHelper.searchSpecifiedChars(ref recStream, ref recBinReader, ref sChar);

        int i32Pos = 0;
        // Same start-position rule as the other walkers: one byte before a 0x1252 match, or
        // otherwise the Int16 at offset 4 times 4, counted from offset 6.
        if (sChar.lPosfound != null && sChar.lPosfound[0] != -1)
        {
          i32Pos = (int)(sChar.lPosfound[0] - 1);
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Begin);
        }
        else if (sChar.lPosfound != null && sChar.lPosfound[0] == -1)
        {
          recStream.Position = 4;
          i32Pos = recBinReader.ReadInt16() * 4;
          recBinReader.BaseStream.Seek(i32Pos, SeekOrigin.Current);
        }

        for (int icnt = 0; icnt < iNoofRecpt; icnt++)
        {
          byte iRecType = recBinReader.ReadByte();
          recBinReader.BaseStream.Seek(2, SeekOrigin.Current);
          short iRecLength = recBinReader.ReadInt16();               // Length of the recpient

          byte inoofRecProp = recBinReader.ReadByte();
          // Cleared for each entry so that a body from an earlier entry is never reused.
          recTempbyte = null;

          // Same flag groups as the older walkers, plus 0x38, which is always changed to D1.
          if (inoofRecProp == 0xD1 || inoofRecProp == 0xB1 || inoofRecProp == 0x91)
          {
            recBinReader.BaseStream.Seek(3, SeekOrigin.Current);
            recTempbyte = recBinReader.ReadBytes(iRecLength - 3 - 1);   // skip 3 bytes as three were read already
          }
          else if (inoofRecProp == 0xBB || inoofRecProp == 0xDB
            || inoofRecProp == 0x10 || inoofRecProp == 0x9B 
            || inoofRecProp == 0x30 || inoofRecProp == 0x38)
          {
            byte inoofProp;

            inoofProp = recBinReader.ReadByte();
            if (inoofRecProp == 0xDB && inoofProp == 0x01 ||
            inoofProp == 0x05)
            {
              inoofRecProp = 0xD1;
            }
            if (inoofRecProp == 0x38)
            {
              inoofRecProp = 0xD1;
            }
            // The body is the length minus the flag byte and the one extra byte already read.
            recTempbyte = recBinReader.ReadBytes(iRecLength - 1 - 1);

          }
          else if (inoofRecProp == 0x18)
          {
            #region Property 0x18
            // Name
            byte btemp = recBinReader.ReadByte();
            int iLen = 1;

            while (btemp != 0)
            {
              btemp = recBinReader.ReadByte();
              iLen = iLen + 1;
            }
            // Same zero-terminated skip as in the older walkers: iLen counts the string and its
            // terminator.
            recTempbyte = recBinReader.ReadBytes(iRecLength - iLen - 1);
            #endregion
          }
          else
          {
            // An unknown flag ends the walk, and recipients already appended to p_emailItem stay.
            break;
          }

          EdbRecipient recipt;
          recipt = null;
          string Name;
          string Email;
          string type;
          Name = "";
          Email = "";
          type = "";
          if (TraverseRecord(ref recTempbyte, ref inoofRecProp, PropertyCount, out Name, out Email, out type,
            p_objAppVar))
          {
              // All spaces are removed from both values, so "John Smith" becomes "JohnSmith".
              Name = Name.Replace(" ", "");
              Email = Email.Replace(" ", "");
              if (Name.Contains("<") && Name.IndexOf(">") > Name.IndexOf("<"))
              {
                  int intTemp = Name.IndexOf(">") - Name.IndexOf("<");
                  Name = Name.Remove(Name.IndexOf("<"), intTemp + 1);

              }
              if (Email.Contains("<") && Email.IndexOf(">") > Email.IndexOf("<"))
              {
                  Email = Email.Remove(0, Email.IndexOf("<") + 1);
                  Email = Email.Remove(Email.IndexOf(">"), 1);
              }

              EdbEngine.ObjectHolder.m_objLogFile.Debug("name : " + Name);
              EdbEngine.ObjectHolder.m_objLogFile.Debug("address : " + Email);
            recipt = new EdbRecipient();
            try
            {
              if (!string.IsNullOrEmpty(Email) && string.IsNullOrEmpty(Name))
              {
                string strName = null, strLastName;
                if (Email.IndexOf("@") != -1)
                {
                  strName = Email.Substring(0, Email.IndexOf("@"));
                  if (strName.IndexOf(".") != -1)
                  {
                    strLastName = strName.Substring(0, strName.IndexOf("."));
                    strName = strName.Substring(strName.IndexOf(".") + 1);
                    strName = strName + ",";
                    strName += strLastName;
                    Name = strName;
                  }
                }
              }
            }
            catch (Exception Ex)
            {
              EdbEngine.ObjectHolder.m_objLogFile.Debug("settings..!!!");
              EdbEngine.ObjectHolder.m_objLogFile.Debug(Ex.Message);
              EdbEngine.ObjectHolder.m_objLogFile.Debug(Ex.StackTrace);
            }

            recipt.strName = Name;
            recipt.strEmail = Email;


            switch (iRecType)
            {
              case (0x01):
                {
                  // An email of just "." counts as missing, so the name is used instead; type 1, 2
                  // or 3 picks To, CC or BCC.
                  if (!string.IsNullOrEmpty(recipt.strEmail) && recipt.strEmail != ".")
                  {
                    p_emailItem.To = p_emailItem.To + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.To = p_emailItem.To + recipt.strName + ";";
                    }
                  break;
                }
              case (0x02):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail) && recipt.strEmail != ".")
                  {
                    p_emailItem.CC = p_emailItem.CC + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.CC = p_emailItem.CC + recipt.strName + ";";
                    }
                  break;
                }
              case (0x03):
                {
                  if (!string.IsNullOrEmpty(recipt.strEmail) && recipt.strEmail != ".")
                  {
                    p_emailItem.BCC = p_emailItem.BCC + recipt.strEmail + ";";
                  }
                  else if (!string.IsNullOrEmpty(recipt.strName))
                    {
                        p_emailItem.BCC = p_emailItem.BCC + recipt.strName + ";";
                    }
                  break;
                }
            }
            // Set for any accepted entry, including one whose type matched no case.
            blIsExtracted = true;
          }
        }
      }
      catch (Exception ep_Exception)
      {
        // A failure keeps the recipients already appended, and the result shows whether any entry
        // was accepted before it.
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.Message);
        EdbEngine.ObjectHolder.m_objLogFile.Error(ep_Exception.StackTrace);
      }
      return blIsExtracted;
    }
  }
}
