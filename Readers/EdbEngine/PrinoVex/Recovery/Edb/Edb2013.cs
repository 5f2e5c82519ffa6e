using System;
using TORTEZA.MailExaminerCommon;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Reader for the 2013 format: the 2010 reader (32K pages, 80-byte page headers), with the
    /// format version set to EXCHANGE2013 so the table, message and attachment code takes its
    /// 2013 branches (record indexes, recipient lists). A saved state keeps that version.
    /// </summary>
    [Serializable]
    public class Edb2013 : Edb2010
    {
        public Edb2013(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
            : base(p_strEdbPath, p_strDestFolderPath, p_edbPageSize, p_strkey)
        {
            m_appVariables.m_formatVersion = EdbEngine.FormatVersion.EXCHANGE2013;
        }

        public Edb2013(CreateParam p_objCreateParam, int p_edbPageSize, string p_strkey)
            : base(p_objCreateParam, p_edbPageSize, p_strkey)
        {
            m_appVariables.m_formatVersion = EdbEngine.FormatVersion.EXCHANGE2013;
        }

        public Edb2013(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
            : base(p_objDeSerialiseParams, p_edbPageSize, p_strkey)
        {
            m_appVariables.m_formatVersion = EdbEngine.FormatVersion.EXCHANGE2013;
        }
    }
}
