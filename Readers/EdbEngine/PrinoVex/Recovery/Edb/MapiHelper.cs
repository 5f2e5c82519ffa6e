/*
 * Parses a sender entry held as a byte array into an EdbRecipient with a display name and an email
 * address. Both methods read a one-byte name length and the name text, then test the next byte:
 * below 0x41 it is an address length, otherwise the bytes are read as zero-terminated strings and
 * kept as the address only if they look like one. GetFromValue decodes ASCII from a fixed layout.
 * GetFromValueWithCodePage first checks a two-byte marker, picks the text encoding from it or from
 * the code page argument, and logs its steps. Each method returns false on any exception, leaving
 * objFrom as far as it got.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Edb
{
    // Summary:
    //     Class for helper functions.
    internal class MapiHelper
    {
        /// <summary>
        /// Returns true once all fields are read; any exception is swallowed and gives false, with
        /// objFrom null or partly filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetFromValue(byte[] p_btData, out EdbRecipient objFrom)
        {
            bool f_bReturn = false;
            int intLen = 0;
            objFrom = null;
            Stream mStream = null;
            BinaryReader br1 = null;
            ASCIIEncoding enc = null;
            try
            {
                mStream = new MemoryStream(p_btData);
                br1 = new BinaryReader(mStream);
                enc = new ASCIIEncoding();

                // The first four bytes are skipped and offset 4 holds the name length, so after
                // ReadByte the position is 5, matching index. For example, bytes 4 to 7 holding 3,
                // 'B', 'o', 'b' give the name "Bob" and leave the position at 8 after the skip
                // below.
                mStream.Position = 4;

                int index = 5;

                intLen = br1.ReadByte();
                if (intLen > 0)
                {
                    objFrom = new EdbRecipient();
                    // Getting userName
                    objFrom.strName = enc.GetString(p_btData, index, intLen);
                }

                br1.BaseStream.Position += intLen;

                if (objFrom == null)
                    objFrom = new EdbRecipient();

                //// Email Address
                byte endmail = br1.ReadByte();
                int emailLen = 0;
                // A byte below 0x41 is taken as the address length, and that many following bytes
                // are read as ASCII; the text is kept only if it has both '@' and '.'.
                if (endmail < 0x41)
                {
                    emailLen = endmail;
                    byte[] btTemp = br1.ReadBytes(emailLen);
                    string strTempEmail = enc.GetString(btTemp);
                    // If the name length was 0, objFrom was created above, so the address is
                    // still kept.
                    if (strTempEmail.Contains("@") && strTempEmail.Contains("."))
                        objFrom.strEmail = strTempEmail;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    // Otherwise the tested byte is already text, so the position steps back one to
                    // include it in the first zero-terminated string.
                    br1.BaseStream.Position -= 1;

                    // Email Address 1
                    string emailAddress1 = "";
                    byte abc = br1.ReadByte();
                    // Each byte becomes the character with the same code point. The loop ends at a
                    // zero byte or at the end of the data; a byte read at the very end is not
                    // appended.
                    while (abc != 0 && (mStream.Position < mStream.Length))
                    {
                        sb.Append(char.ConvertFromUtf32(abc));
                        abc = br1.ReadByte();
                    }

                    emailAddress1 = sb.ToString();
                    if (emailAddress1.Contains("@") && emailAddress1.Contains("."))
                        objFrom.strEmail = emailAddress1;
                    sb.Length = 0;
                    // If the first string ran to the end of the data, this ReadByte throws and the
                    // method returns false.
                    abc = br1.ReadByte();
                    while (abc != 0 && (mStream.Position < mStream.Length))
                    {
                        sb.Append(char.ConvertFromUtf32(abc));
                        abc = br1.ReadByte();
                    }
                    emailAddress1 = sb.ToString();
                    // The second string replaces the first as the address if it has '@', even
                    // without a '.'.
                    if (emailAddress1.Contains("@"))
                        objFrom.strEmail = emailAddress1;
                }

                f_bReturn = true;
            }
            catch (Exception)
            { }
            finally
            {
                if (mStream != null)
                {
                    mStream.Close();
                    mStream = null;
                }
                if (br1 != null)
                {
                    br1.Close();
                    br1 = null;
                }
            }
            return f_bReturn;
        }


        /// <summary>
        /// Works like GetFromValue but honours a code page and a leading two-byte marker; errors
        /// are logged with their stack trace and give false, with objFrom non-null and possibly
        /// partly filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetFromValueWithCodePage(byte[] p_btData, out EdbRecipient objFrom, int p_intInternetCodePageId)
        {
            bool bRet = false;
            int intLen = 0;
            int nameLen = 0;
            objFrom = null;
            Stream mStream = null;
            BinaryReader br1 = null;
            System.Text.Encoding objEncoding = null;
            try
            {
                // The whole input is logged as uppercase hex with no separators.
                string s = BitConverter.ToString(p_btData).Replace("-", "");
                EdbEngine.ObjectHolder.m_objLogFile.Debug("from bytes : " + s);

                mStream = new MemoryStream(p_btData);
                br1 = new BinaryReader(mStream);
                // A positive id picks that code page for decoding, and zero or a negative id falls
                // back to ASCII; an id the platform does not know throws and ends the method with
                // false.
                if (p_intInternetCodePageId > 0)
                {
                    objEncoding = System.Text.Encoding.GetEncoding(p_intInternetCodePageId);
                    EdbEngine.ObjectHolder.m_objLogFile.Debug("Internet code page id : " + p_intInternetCodePageId);
                }
                else
                {
                    objEncoding = new ASCIIEncoding();
                    EdbEngine.ObjectHolder.m_objLogFile.Debug("Using ASCII by default");
                }

                string strname = "";
                objFrom = new EdbRecipient();
                // The first two bytes are read as a little-endian Int16 marker that selects how
                // the name is stored.
                Int16 iValue = br1.ReadInt16();
                    
                if (iValue == 0x34b1 || iValue == 1252)
                {
                    // Here the length byte sits at offset 2 and the name starts at offset 3. Only
                    // intLen-1 bytes are decoded, so the last counted byte is left out of the
                    // name. A length byte of 0 makes the count -1, which throws.
                    nameLen = 3;
                    intLen = br1.ReadByte();
                    // Getting userName
                    strname = objEncoding.GetString(p_btData, nameLen, intLen-1);
                    objFrom.strName = strname;
                }
                else if (iValue == 0x34b0)
                {
                    // This marker means the name is UTF-16: intLen bytes from offset 3 are decoded
                    // and null characters are stripped. The method then returns at once without
                    // reading any address.
                    objEncoding = new UnicodeEncoding();
                    nameLen = 3;
                    mStream.Position = 2;
                    intLen = br1.ReadByte();
                    // Getting userName
                    strname = objEncoding.GetString(p_btData, nameLen, intLen);
                    strname = strname.Replace("\0", "");
                    objFrom.strName = strname;
                    return true;
                }

                mStream.Position = 4;

                int index = 5;
                // An empty name means no marker branch set one, or it decoded empty, so the length
                // is read at offset 4 as in GetFromValue. Otherwise the position goes back to 3,
                // just past the length byte that gave the name.
                bool bReadLen = strname == "";
                if (bReadLen)
                {
                    intLen = br1.ReadByte();
                }
                else
                {
                    mStream.Position = 3;
                }
                if (intLen > 0 && bReadLen)
                {
                    strname = objEncoding.GetString(p_btData, index, intLen-1);
                    // A name containing '@' is not kept as the name, but strname keeps it for the
                    // final fallback below.
                    if (strname.Contains("@"))
                    {
                        objFrom.strName = "";
                    }
                    else
                        objFrom.strName = strname;
                }

                // This skips the name bytes, counted from just after the length byte that gave
                // the name.
                br1.BaseStream.Position += intLen;

                //// Email Address
                byte endmail = br1.ReadByte();
                int emailLen = 0;
                // Below 0x41 the byte is an address length; those bytes are decoded with the
                // chosen encoding and kept only if they have both '@' and '.'.
                if (endmail < 0x41)
                {
                    emailLen = endmail;
                    byte[] btTemp = br1.ReadBytes(emailLen);
                    string strTempEmail = objEncoding.GetString(btTemp);
                    if (strTempEmail.Contains("@") && strTempEmail.Contains("."))
                        objFrom.strEmail = strTempEmail;
                    else
                    {
                        // Otherwise the bytes after the length-prefixed block are scanned as a
                        // zero-terminated string, but only if at least two bytes remain. The scan
                        // also stops at the end of the data, or once a '/' or '=' has been
                        // appended; that character stays in the text.
                        StringBuilder sb = new StringBuilder();
                        byte abcd = 0; ;
                        if ((br1.BaseStream.Position + 1) < br1.BaseStream.Length)
                        {
                            abcd = br1.ReadByte();

                            while (abcd != 0)
                            {
                                sb.Append(char.ConvertFromUtf32(abcd));
                                if (br1.BaseStream.Position == br1.BaseStream.Length)
                                    break;
                                abcd = br1.ReadByte();
                                if ((sb.ToString().Contains("/")) || (sb.ToString().Contains("=")))
                                    break;
                            }
                        }
                        strTempEmail = sb.ToString();
                        if (strTempEmail.Contains("@") && strTempEmail.Contains("."))
                            objFrom.strEmail = strTempEmail;
                        sb.Length = 0;
                    }
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    // Here the position steps back two, to the byte before the tested one, and up
                    // to three zero-terminated strings follow.
                    br1.BaseStream.Position -= 2;

                    // Email Address 1
                    string emailAddress1 = "";
                    byte abc = br1.ReadByte();
                    while (abc != 0 && (mStream.Position < mStream.Length))
                    {
                        sb.Append(char.ConvertFromUtf32(abc));
                        abc = br1.ReadByte();
                    }

                    emailAddress1 = sb.ToString();
                    if (emailAddress1.Contains("@") && emailAddress1.Contains("."))
                        objFrom.strEmail = emailAddress1;
                    sb.Length = 0;
                    abc = br1.ReadByte();

                    // reading type.
                    while (abc != 0 && (mStream.Position < mStream.Length))
                    {
                        sb.Append(char.ConvertFromUtf32(abc));
                        abc = br1.ReadByte();
                    }
                    emailAddress1 = sb.ToString();
                    // The second string overrides the first as the address when it has both '@'
                    // and '.'.
                    if (emailAddress1.Contains("@") && emailAddress1.Contains("."))
                        objFrom.strEmail = emailAddress1;
                    sb.Length = 0;
                    abc = br1.ReadByte();
                    while (abc != 0 && (mStream.Position < mStream.Length))
                    {
                        sb.Append(char.ConvertFromUtf32(abc));
                        abc = br1.ReadByte();
                    }

                    // The third string only fills what is still empty: the address if it has '@',
                    // otherwise the name.
                    emailAddress1 = sb.ToString();
                    if (emailAddress1.Contains("@") && string.IsNullOrEmpty(objFrom.strEmail))
                        objFrom.strEmail = emailAddress1;
                    if (!emailAddress1.Contains("@") && string.IsNullOrEmpty(objFrom.strName))
                        objFrom.strName = emailAddress1;
                }
                // If nothing was set, the name falls back to strname, such as an '@' text cleared
                // above, or an empty string.
                if(string.IsNullOrEmpty(objFrom.strEmail) && string.IsNullOrEmpty(objFrom.strName))
                    objFrom.strName = strname;
                bRet = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error( ex.StackTrace);
            }
            return bRet;
        }
    }
}
