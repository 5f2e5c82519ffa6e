/*
 * Decodes a hex-encoded recipient blob and fills the To, CC and BCC recipient lists, either on a
 * Mail item or in three caller-supplied strings. Both GetRecepients overloads turn the hex text
 * into bytes with the shared helper, hand the bytes to an Edb2007Object extractor, and then strip
 * trailing semicolons from each list. Failures are written to the shared log file and are not
 * rethrown. EdbRecipient also holds a name and email pair, and PseudoIndexControlInfo is a
 * serializable holder for a view table name.
 */
using System;
using TORTEZA.SysMessagingItems;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Edb
{
    public class EdbRecipient
    {
        private string m_strName;
        private string m_strEmail;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdbRecipient()
        {
            // Both fields start as empty strings, so a new recipient reports "" rather than null
            // until the internal setters assign something else.
            strName = "";
            strEmail = "";
        }

        public string strName
        {
            get
            {
                return this.m_strName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.m_strName = value;
            }
        }

        public string strEmail
        {
            get
            {
                return this.m_strEmail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.m_strEmail = value;
            }
        }

        /// <summary>
        /// Fills the To, CC and BCC properties of the Mail item through ExtractRecipientsEmailItem.
        /// If the hex conversion returns null, the item is left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetRecepients(string p_strBinData, ref Mail p_emailItem, EdbEngine.ApplicationVariables p_objAppVar)
        {
            bool bRetVal = false;
            byte[] l_intBinArray;
            try
            {
                l_intBinArray = p_objAppVar.m_objHelper.HexStringToByteArray(p_strBinData);
                if (l_intBinArray != null)
                {
                    Edb2007Object.ExtractRecipientsEmailItem(ref l_intBinArray, ref p_emailItem, p_objAppVar);

                    // Every trailing ';' is removed, so "a@x;b@y;;" becomes "a@x;b@y". Null or
                    // empty lists are skipped so that TrimEnd is never called on null.
                    if (!string.IsNullOrEmpty(p_emailItem.To))
                        p_emailItem.To = p_emailItem.To.TrimEnd(new char[] { ';' });
                    if (!string.IsNullOrEmpty(p_emailItem.CC))
                        p_emailItem.CC = p_emailItem.CC.TrimEnd(new char[] { ';' });
                    if (!string.IsNullOrEmpty(p_emailItem.BCC))
                        p_emailItem.BCC = p_emailItem.BCC.TrimEnd(new char[] { ';' });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the method still returns its usual
                // value.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return bRetVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetRecepients(string p_strBinData,
            ref string p_sTo, ref string p_sCC, ref string p_sBCC,
            EdbEngine.ApplicationVariables p_objAppVar)
        {
            bool bRetVal = false;
            byte[] l_intBinArray;
            try
            {
                l_intBinArray = p_objAppVar.m_objHelper.HexStringToByteArray(p_strBinData);
                if (l_intBinArray != null)
                {
                    // The first two hex characters are compared in either case, so a blob whose
                    // first byte is 0xD1 goes to ExtractRecepients2013. Any other first byte goes
                    // to ExtractRecipientsObject.
                    if (p_strBinData.StartsWith("d1") || p_strBinData.StartsWith("D1"))
                    {
                        Edb2007Object.ExtractRecepients2013(ref l_intBinArray, ref p_sTo, ref p_sCC, ref p_sBCC, p_objAppVar);
                    }
                    else
                    {
                        Edb2007Object.ExtractRecipientsObject(ref l_intBinArray, ref p_sTo, ref p_sCC, ref p_sBCC, p_objAppVar);

                    }

                    if (!string.IsNullOrEmpty(p_sTo))
                        p_sTo = p_sTo.TrimEnd(new char[] { ';' });
                    if (!string.IsNullOrEmpty(p_sCC))
                        p_sCC = p_sCC.TrimEnd(new char[] { ';' });
                    if (!string.IsNullOrEmpty(p_sBCC))
                        p_sBCC = p_sBCC.TrimEnd(new char[] { ';' });
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return bRetVal;
        }
    }

    /// <summary>
    /// Marked serializable, so m_viewTableName, which starts as an empty string, is stored with the
    /// object.
    /// </summary>
    [Serializable()]
    public class PseudoIndexControlInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PseudoIndexControlInfo()
        {
            m_viewTableName = string.Empty;
        }

        public string m_viewTableName;
    }
}
