// Stand-in for a Notes database (Domino COM) held in a DXL file: its views, folders and documents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Domino
{
    /// <summary>A database read from a DXL export (a "database" element holding views, folders and documents).</summary>
    public class NotesDatabase
    {
        internal readonly string m_strPath;
        internal readonly XDocument m_objXml;

        internal NotesDatabase(string p_strPath)
        {
            m_strPath = p_strPath;
            m_objXml = XDocument.Load(p_strPath, LoadOptions.PreserveWhitespace);
            if (m_objXml.Root == null || m_objXml.Root.Name.LocalName != "database")
                throw new FormatException("Not a DXL database: " + p_strPath);
        }

        internal IEnumerable<XElement> Documents
        {
            get { return m_objXml.Root.Descendants().Where(e => e.Name.LocalName == "document"); }
        }

        /// <summary>All views and folders, as an array of NotesView.</summary>
        public object Views
        {
            get
            {
                return m_objXml.Root.Descendants().Where(e => e.Name.LocalName == "view" || e.Name.LocalName == "folder")
                    .Select(e => (object)new NotesView(this, e)).ToArray();
            }
        }

        /// <summary>The view or folder with this name or alias, else null.</summary>
        public NotesView GetView(string Name)
        {
            foreach (NotesView objView in (object[])Views)
            {
                if (string.Equals(objView.Name, Name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Attr(objView.m_objElement, "alias"), Name, StringComparison.OrdinalIgnoreCase))
                    return objView;
            }
            return null;
        }

        /// <summary>The document with this hexadecimal note id.</summary>
        public NotesDocument GetDocumentByID(string NoteID)
        {
            int iWanted = Convert.ToInt32(NoteID, 16);
            foreach (XElement objDoc in Documents)
            {
                string strId = NoteInfo(objDoc, "noteid");
                if (!string.IsNullOrEmpty(strId) && Convert.ToInt32(strId, 16) == iWanted)
                    return new NotesDocument(this, objDoc, null);
            }
            throw new ArgumentException("Invalid or nonexistent document: " + NoteID);
        }

        /// <summary>Writes the database back to its DXL file.</summary>
        internal void Write()
        {
            m_objXml.Save(m_strPath);
        }

        internal static string Attr(XElement p_objElement, string p_strName)
        {
            XAttribute objAttr = p_objElement.Attribute(p_strName);
            return objAttr == null ? null : objAttr.Value;
        }

        internal static string NoteInfo(XElement p_objElement, string p_strName)
        {
            XElement objInfo = p_objElement.Elements().FirstOrDefault(e => e.Name.LocalName == "noteinfo");
            return objInfo == null ? null : Attr(objInfo, p_strName);
        }
    }

    /// <summary>
    /// A view or folder. A folder holds the documents whose $FolderRefs item names its UNID; a view selects
    /// documents by its selection formula (SELECT @All, or Form = "..." terms).
    /// </summary>
    public class NotesView
    {
        private readonly NotesDatabase m_objDb;
        internal readonly XElement m_objElement;

        internal NotesView(NotesDatabase p_objDb, XElement p_objElement)
        {
            m_objDb = p_objDb;
            m_objElement = p_objElement;
        }

        public string Name
        {
            get { return NotesDatabase.Attr(m_objElement, "name") ?? string.Empty; }
        }

        public bool IsFolder
        {
            get { return m_objElement.Name.LocalName == "folder"; }
        }

        public NotesViewEntryCollection AllEntries
        {
            // Only the count is carried; the real collection also gives access to the entries
            // themselves.
            get { return new NotesViewEntryCollection(Members().Count); }
        }

        public NotesDocument GetFirstDocument()
        {
            List<XElement> lstDocs = Members();
            return lstDocs.Count == 0 ? null : new NotesDocument(m_objDb, lstDocs[0], this);
        }

        public NotesDocument GetNextDocument(NotesDocument Document)
        {
            List<XElement> lstDocs = Members();
            int iIndex = lstDocs.IndexOf(Document.m_objElement);
            if (iIndex < 0)
                throw new ArgumentException("Document is not in view " + Name);
            return iIndex + 1 < lstDocs.Count ? new NotesDocument(m_objDb, lstDocs[iIndex + 1], this) : null;
        }

        private List<XElement> Members()
        {
            if (IsFolder)
            {
                string strUnid = NotesDatabase.NoteInfo(m_objElement, "unid");
                return m_objDb.Documents.Where(d => new NotesDocument(m_objDb, d, null).Values("$FolderRefs")
                    .Any(v => string.Equals(v as string, strUnid, StringComparison.OrdinalIgnoreCase))).ToList();
            }
            XElement objFormula = m_objElement.Descendants().FirstOrDefault(e => e.Name.LocalName == "formula"
                && e.Parent != null && NotesDatabase.Attr(e.Parent, "event") == "selection");
            string strFormula = objFormula == null ? string.Empty : objFormula.Value;
            if (strFormula.IndexOf("@All", StringComparison.OrdinalIgnoreCase) >= 0)
                return m_objDb.Documents.ToList();
            List<string> lstForms = new List<string>();
            foreach (Match objTerm in Regex.Matches(strFormula, "Form\\s*=\\s*((?:\"[^\"]*\"\\s*:?\\s*)+)", RegexOptions.IgnoreCase))
            {
                foreach (Match objForm in Regex.Matches(objTerm.Groups[1].Value, "\"([^\"]*)\""))
                    lstForms.Add(objForm.Groups[1].Value);
            }
            return m_objDb.Documents.Where(d => lstForms.Contains(new NotesDocument(m_objDb, d, null).Form, StringComparer.OrdinalIgnoreCase)).ToList();
        }
    }

    /// <summary>The entries of a view.</summary>
    public class NotesViewEntryCollection
    {
        private readonly int m_iCount;

        internal NotesViewEntryCollection(int p_iCount)
        {
            m_iCount = p_iCount;
        }

        public int Count
        {
            get { return m_iCount; }
        }
    }
}
