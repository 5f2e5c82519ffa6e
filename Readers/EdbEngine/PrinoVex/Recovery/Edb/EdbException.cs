/*
 * Defines an exception that carries a numeric error code with its message, which is also passed to
 * Exception.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    class EdbException : Exception 
    {
        internal uint m_uintErrorCode;
        internal string m_strErrorMsg;
        
        public EdbException(uint p_intErrorCode,string p_strErrorMsg)
            : base(p_strErrorMsg)
        {
            m_uintErrorCode = p_intErrorCode;
            m_strErrorMsg = p_strErrorMsg;
        }
    }
}
