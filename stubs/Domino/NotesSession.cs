// Stand-in for the Lotus Notes client's session object (Domino COM): opens DXL files as databases.
using System;
using System.IO;

namespace Domino
{
    /// <summary>The Notes session: opens local databases and creates DXL exporters.</summary>
    public abstract class NotesSession
    {
        private bool m_bInitialized;

        /// <summary>Starts the session; the stand-in needs no password.</summary>
        public void Initialize(object Password)
        {
            m_bInitialized = true;
        }

        /// <summary>Opens a local database (server ""); a missing file gives null unless it may be created.</summary>
        public NotesDatabase GetDatabase(string Server, string DbFile, bool CreateOnFail)
        {
            if (!m_bInitialized)
                throw new InvalidOperationException("Notes session is not initialized");
            if (!string.IsNullOrEmpty(Server))
                throw new NotSupportedException("Only local databases can be opened: " + Server);
            if (!File.Exists(DbFile) && !CreateOnFail)
                return null;
            return new NotesDatabase(DbFile);
        }

        /// <summary>Evaluates a formula against a document; a DXL document is always whole, so only @IsDocTruncated is known.</summary>
        public object Evaluate(string Formula, object Doc)
        {
            if (Formula != null && Formula.Trim().Equals("@IsDocTruncated", StringComparison.OrdinalIgnoreCase))
                return new object[] { 0.0 };
            throw new NotSupportedException("Formula not supported: " + Formula);
        }

        public NotesDXLExporter CreateDXLExporter()
        {
            return new NotesDXLExporter();
        }
    }

    /// <summary>The creatable session class registered by the Notes client.</summary>
    public class NotesSessionClass : NotesSession
    {
    }

    /// <summary>Exports a document as DXL.</summary>
    public class NotesDXLExporter
    {
        public bool ConvertNotesbitmapsToGIF { get; set; }
        public bool OutputDOCTYPE { get; set; }

        public string Export(object Input)
        {
            NotesDocument objDoc = Input as NotesDocument;
            if (objDoc == null)
                throw new ArgumentException("Only documents can be exported", "Input");
            string strXml = objDoc.m_objElement.ToString();
            if (OutputDOCTYPE)
                strXml = "<!DOCTYPE document SYSTEM 'xmlschemas/domino_8_5_3.dtd'>\r\n" + strXml;
            return "<?xml version='1.0' encoding='utf-8'?>\r\n" + strXml;
        }
    }
}
