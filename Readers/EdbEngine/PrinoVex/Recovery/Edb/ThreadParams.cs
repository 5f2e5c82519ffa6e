/*
 * Bundles an EdbFolder with a GetParams value so both travel as one object.
 */
namespace PrinoVex.Recovery.Edb
{
    class ThreadParams
    {
        internal EdbFolder edbFolder;
        internal TORTEZA.MailExaminerCommon.GetParams objGetParams;
        internal ThreadParams(EdbFolder edbFolder)
        {
            this.edbFolder = edbFolder;
        }
    }
}
