/*
 * Models a page as a header of fixed-width integer fields and a byte array body; the constructor
 * only allocates, leaving every header field zero.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    internal struct EdbPage
    {
        #region Structure Header

        internal struct Header
        {
            internal Int32 CheckSumPriority;
            internal Int32 PageNumber;
            internal Int64 LastModified;
            internal Int32 PreviousPageNumber;
            internal Int32 NextPageNumber;
            internal Int32 FDPno;
            internal Int16 FreePageSpace;
            internal Int16 PageCommittedSpace;
            internal Int16 MicFree;
            internal Int16 TagMicFree;
            internal Int32 Flags;
        }


    
        #endregion

        #region Members

        internal Header m_pgHead;
        /// <summary>
        /// Stays null if the page is made with default instead of the constructor.
        /// </summary>
        internal byte[] pageBody;

        #endregion

        #region Constructure.Destructor.

        /// <summary>
        /// A negative intBodySize makes the allocation throw; zero gives an empty body.
        /// </summary>
        internal EdbPage(int intBodySize)
        {
            pageBody = new byte[intBodySize];
            m_pgHead = new Header();
        }
        #endregion        
    }
}
