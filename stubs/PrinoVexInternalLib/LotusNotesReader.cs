// The NSF reader's COM helper (LotusNotesReader): writes one Notes document's body and attachments to an EML file, through the Notes client interface and MimeKit.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Domino;
using MimeKit;

namespace PrinoVexInternalLib
{
    /// <summary>Opens a database once, then writes the body (plain text and HTML) and the attached files of a note to a temporary EML.</summary>
    public class LotusNotesReader
    {
        private NotesDatabase m_objDatabase;

        /// <summary>Folder the EML files are written to.</summary>
        public string TempFolderPath { get; set; }

        /// <summary>Path of the EML written by the last AddBodyNAttachments, empty when it failed.</summary>
        public string EmlPath { get; private set; }

        /// <summary>Why the last AddBodyNAttachments failed, empty when it worked.</summary>
        public string ErrorMsg { get; private set; }

        /// <summary>Opens the database with the given session, or a new one when none is given; a failure is told in ErrorMsg.</summary>
        public void Initialize(object Session, string DatabasePath, object Password)
        {
            ErrorMsg = string.Empty;
            try
            {
                NotesSession objSession = Session as NotesSession;
                if (objSession == null)
                {
                    objSession = new NotesSessionClass();
                    objSession.Initialize(Password);
                }
                m_objDatabase = objSession.GetDatabase("", DatabasePath, false);
            }
            catch (Exception ex)
            {
                m_objDatabase = null;
                ErrorMsg = ex.Message;
            }
        }

        /// <summary>Writes the note with this id as an EML file under TempFolderPath and sets EmlPath.</summary>
        public void AddBodyNAttachments(int NoteID)
        {
            EmlPath = string.Empty;
            ErrorMsg = string.Empty;
            try
            {
                if (m_objDatabase == null)
                    throw new InvalidOperationException("The database is not open");
                NotesDocument objDoc = m_objDatabase.GetDocumentByID(NoteID.ToString("X"));
                string strText = First(objDoc, "Body");
                if (strText.Length == 0)
                    strText = First(objDoc, "$Body");

                BodyBuilder objBody = new BodyBuilder();
                objBody.TextBody = strText;
                objBody.HtmlBody = "<html><body>" + string.Concat(strText.Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .Select(p => "<p>" + WebUtility.HtmlEncode(p) + "</p>")) + "</body></html>";

                foreach (NotesItem objItem in ((object[])objDoc.Items).Cast<NotesItem>().Where(i => i.Name.Equals("$FILE", StringComparison.OrdinalIgnoreCase)))
                {
                    foreach (object objName in (object[])objItem.Values)
                    {
                        NotesEmbeddedObject objFile = objDoc.GetAttachment(objName.ToString()) as NotesEmbeddedObject;
                        if (objFile == null)
                            continue;
                        string strTemp = Path.Combine(TempFolderPath, Guid.NewGuid().ToString("N") + ".tmp");
                        objFile.ExtractFile(strTemp);
                        objBody.Attachments.Add(objFile.Name, File.ReadAllBytes(strTemp));
                        File.Delete(strTemp);
                    }
                }

                MimeMessage objMessage = new MimeMessage();
                objMessage.Body = objBody.ToMessageBody();
                string strPath = Path.Combine(TempFolderPath, Guid.NewGuid().ToString("N") + ".eml");
                objMessage.WriteTo(strPath);
                EmlPath = strPath;
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
            }
        }

        private static string First(NotesDocument p_objDoc, string p_strItem)
        {
            object[] arrValues = p_objDoc.GetItemValue(p_strItem) as object[];
            return arrValues == null || arrValues.Length == 0 ? string.Empty : Convert.ToString(arrValues[0]);
        }
    }

    /// <summary>The creatable class of the COM helper.</summary>
    public class LotusNotesReaderClass : LotusNotesReader
    {
    }
}
