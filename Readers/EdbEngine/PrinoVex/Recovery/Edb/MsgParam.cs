/*
 * Holds a message's sender, subject and partial flag; they default to empty strings and false.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    [Serializable]
    class MsgParam
    {
        internal string strFrom;
        internal bool boolIsPartial;
        internal string strSubject;

        internal MsgParam()
        {
            strFrom = "";
            strSubject = "";
            boolIsPartial = false;
        }
    }
}
