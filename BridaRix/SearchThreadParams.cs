/*
 * Plain data holder with public fields for a reader list, a path, case and keyword identifiers,
 * and an index.
 */
using System.Collections;
using System.ServiceProcess;

namespace BridaRix
{
    public class SearchThreadParams
    {
        public ArrayList ReaderGUID;
        public string appPathWithCase;
        public string keywordId;
        public string CaseId;
        public int keywordIndex;
    }
}
