using System;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>Which item kinds a scan raises (filled from the caller's CheckItemType by GetScanObject).</summary>
    [Serializable]
    public class scanObject
    {
        public bool m_bMail;
        public bool m_bCalendar;
        public bool m_bContact;
        public bool m_bDistList;
        public bool m_bJournal;
        public bool m_bNote;
        public bool m_bTask;
    }
}
