// Stand-in for a Notes document and its items (Domino COM), read from and saved to the DXL file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Domino
{
    /// <summary>One "document" element of the DXL file, reached through the view it was read from.</summary>
    public class NotesDocument
    {
        private readonly NotesDatabase m_objDb;
        internal readonly XElement m_objElement;
        private readonly NotesView m_objParentView;

        internal NotesDocument(NotesDatabase p_objDb, XElement p_objElement, NotesView p_objParentView)
        {
            m_objDb = p_objDb;
            m_objElement = p_objElement;
            m_objParentView = p_objParentView;
        }

        public NotesView ParentView
        {
            get { return m_objParentView; }
        }

        /// <summary>The note id in hexadecimal, as in the noteinfo element.</summary>
        public string NoteID
        {
            get { return (NotesDatabase.NoteInfo(m_objElement, "noteid") ?? "0").ToUpperInvariant(); }
        }

        public string UniversalID
        {
            get { return NotesDatabase.NoteInfo(m_objElement, "unid") ?? string.Empty; }
        }

        /// <summary>Creation time from noteinfo/created.</summary>
        public object Created
        {
            get
            {
                XElement objInfo = m_objElement.Elements().FirstOrDefault(e => e.Name.LocalName == "noteinfo");
                XElement objDate = objInfo == null ? null : objInfo.Descendants().FirstOrDefault(e => e.Name.LocalName == "datetime" && e.Parent.Name.LocalName == "created");
                if (objDate == null)
                    throw new InvalidOperationException("Document has no creation time");
                return NotesItem.ParseDateTime(objDate.Value);
            }
        }

        /// <summary>A DXL export holds no deletion stubs.</summary>
        public bool IsDeleted
        {
            get { return false; }
        }

        /// <summary>Encrypted documents carry their seal items.</summary>
        public bool IsEncrypted
        {
            get { return HasItem("$Seal") || HasItem("$SealData"); }
        }

        /// <summary>Size of the document in bytes.</summary>
        public int Size
        {
            // This counts the UTF-8 bytes of the element's XML text, base64 attachment data
            // included, so it does not match the size Domino reports for the stored note.
            get { return Encoding.UTF8.GetByteCount(m_objElement.ToString(SaveOptions.DisableFormatting)); }
        }

        /// <summary>All items, as an array of NotesItem.</summary>
        public object Items
        {
            get { return ItemElements().Select(e => (object)NotesItem.Create(this, e)).ToArray(); }
        }

        /// <summary>The values of the first item of this name; a missing item gives one empty string.</summary>
        public object GetItemValue(string ItemName)
        {
            XElement objItem = ItemElements().FirstOrDefault(e => Named(e, ItemName));
            if (objItem == null)
            {
                if (string.Equals(ItemName, "Form", StringComparison.OrdinalIgnoreCase) && NotesDatabase.Attr(m_objElement, "form") != null)
                    return new object[] { NotesDatabase.Attr(m_objElement, "form") };
                return new object[] { string.Empty };
            }
            object[] arrValues = NotesItem.ReadValues(objItem);
            return arrValues.Length == 0 ? new object[] { string.Empty } : arrValues;
        }

        public bool HasItem(string ItemName)
        {
            return ItemElements().Any(e => Named(e, ItemName));
        }

        public NotesItem GetFirstItem(string ItemName)
        {
            XElement objItem = ItemElements().FirstOrDefault(e => Named(e, ItemName));
            return objItem == null ? null : NotesItem.Create(this, objItem);
        }

        /// <summary>The attached file of this name, else null.</summary>
        public object GetAttachment(string FileName)
        {
            XElement objFile = m_objElement.Descendants().FirstOrDefault(e => e.Name.LocalName == "file" && NotesDatabase.Attr(e, "name") == FileName);
            return objFile == null ? null : new NotesEmbeddedObject(objFile);
        }

        public void RemoveItem(string ItemName)
        {
            foreach (XElement objItem in ItemElements().Where(e => Named(e, ItemName)).ToList())
                objItem.Remove();
        }

        /// <summary>Saves the database file with this document's changes.</summary>
        public bool Save(bool Force, bool CreateResponse, bool MarkRead)
        {
            // Force, CreateResponse and MarkRead are ignored and the result is always true. The
            // whole DXL file is rewritten, with every change made to its XML so far. Domino's Save
            // can return false when a save is refused.
            m_objDb.Write();
            return true;
        }

        internal string Form
        {
            get { return GetItemValue("Form") is object[] arr && arr.Length > 0 ? arr[0] as string : null; }
        }

        internal object[] Values(string p_strItem)
        {
            XElement objItem = ItemElements().FirstOrDefault(e => Named(e, p_strItem));
            return objItem == null ? new object[0] : NotesItem.ReadValues(objItem);
        }

        private IEnumerable<XElement> ItemElements()
        {
            return m_objElement.Elements().Where(e => e.Name.LocalName == "item");
        }

        private static bool Named(XElement p_objItem, string p_strName)
        {
            return string.Equals(NotesDatabase.Attr(p_objItem, "name"), p_strName, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>One item of a document: text, number, date/time (and lists of them), rich text or a file.</summary>
    public class NotesItem
    {
        internal readonly NotesDocument m_objDoc;
        internal readonly XElement m_objElement;

        internal NotesItem(NotesDocument p_objDoc, XElement p_objElement)
        {
            m_objDoc = p_objDoc;
            m_objElement = p_objElement;
        }

        internal static NotesItem Create(NotesDocument p_objDoc, XElement p_objElement)
        {
            if (p_objElement.Elements().Any(e => e.Name.LocalName == "richtext"))
                return new NotesRichTextItem(p_objDoc, p_objElement);
            return new NotesItem(p_objDoc, p_objElement);
        }

        public string Name
        {
            get { return NotesDatabase.Attr(m_objElement, "name") ?? string.Empty; }
        }

        public object Values
        {
            get { return ReadValues(m_objElement); }
        }

        /// <summary>The values as text, a list joined with ";".</summary>
        public string Text
        {
            get { return string.Join(";", ReadValues(m_objElement).Select(v => Convert.ToString(v, CultureInfo.CurrentCulture))); }
        }

        internal static object[] ReadValues(XElement p_objItem)
        {
            List<object> lstValues = new List<object>();
            foreach (XElement objValue in p_objItem.Elements())
            {
                switch (objValue.Name.LocalName)
                {
                    case "text":
                    case "number":
                    case "datetime":
                        lstValues.Add(ReadValue(objValue));
                        break;
                    case "textlist":
                    case "numberlist":
                    case "datetimelist":
                        lstValues.AddRange(objValue.Elements().Select(ReadValue));
                        break;
                    case "richtext":
                        lstValues.Add(RichText(objValue));
                        break;
                    case "object":
                        lstValues.AddRange(objValue.Elements().Where(e => e.Name.LocalName == "file").Select(e => (object)NotesDatabase.Attr(e, "name")));
                        break;
                }
            }
            return lstValues.ToArray();
        }

        private static object ReadValue(XElement p_objValue)
        {
            switch (p_objValue.Name.LocalName)
            {
                case "number":
                    return double.Parse(p_objValue.Value, CultureInfo.InvariantCulture);
                case "datetime":
                    return ParseDateTime(p_objValue.Value);
                default:
                    return p_objValue.Value;
            }
        }

        /// <summary>The plain text of a rich text value: one line per paragraph.</summary>
        private static string RichText(XElement p_objRichText)
        {
            return string.Join("\r\n", p_objRichText.Descendants().Where(e => e.Name.LocalName == "par").Select(e => e.Value));
        }

        /// <summary>
        /// Reads a DXL date/time (yyyyMMdd, or yyyyMMddTHHmmss[,ff][zone] with zone "Z", "+hh", "+hhmm" or "+hh:mm")
        /// as the local time the client hands out.
        /// </summary>
        internal static DateTime ParseDateTime(string p_strValue)
        {
            Match objMatch = Regex.Match(p_strValue.Trim(), @"^(\d{8})(?:T(\d{6})(?:,(\d{1,2}))?(Z|[+-]\d{2}(?::?\d{2})?)?)?$");
            if (!objMatch.Success)
                throw new FormatException("Not a DXL date/time: " + p_strValue);
            DateTime dtValue = DateTime.ParseExact(objMatch.Groups[1].Value, "yyyyMMdd", CultureInfo.InvariantCulture);
            if (!objMatch.Groups[2].Success)
                return dtValue;
            dtValue = dtValue.Add(TimeSpan.ParseExact(objMatch.Groups[2].Value, "hhmmss", CultureInfo.InvariantCulture));
            if (objMatch.Groups[3].Success)
                dtValue = dtValue.AddMilliseconds(int.Parse(objMatch.Groups[3].Value.PadRight(2, '0'), CultureInfo.InvariantCulture) * 10);
            if (!objMatch.Groups[4].Success)
                return dtValue;
            string strZone = objMatch.Groups[4].Value.Replace(":", "");
            TimeSpan objOffset = TimeSpan.Zero;
            if (strZone != "Z")
            {
                objOffset = new TimeSpan(int.Parse(strZone.Substring(1, 2), CultureInfo.InvariantCulture), strZone.Length > 3 ? int.Parse(strZone.Substring(3, 2), CultureInfo.InvariantCulture) : 0, 0);
                if (strZone[0] == '-')
                    objOffset = objOffset.Negate();
            }
            return DateTime.SpecifyKind(new DateTimeOffset(dtValue, objOffset).LocalDateTime, DateTimeKind.Unspecified);
        }
    }

    /// <summary>A rich text item; its navigator walks the doc links in it.</summary>
    public class NotesRichTextItem : NotesItem
    {
        internal NotesRichTextItem(NotesDocument p_objDoc, XElement p_objElement) : base(p_objDoc, p_objElement)
        {
        }

        public NotesRichTextNavigator CreateNavigator()
        {
            return new NotesRichTextNavigator(m_objElement);
        }
    }

    /// <summary>Element types of rich text.</summary>
    public enum RT_ELEM
    {
        RTELEM_TYPE_DOCLINK = 5
    }

    /// <summary>Walks the elements of one type in a rich text item.</summary>
    public class NotesRichTextNavigator
    {
        private readonly XElement m_objRichText;
        private int m_iPosition = -1;

        internal NotesRichTextNavigator(XElement p_objRichText)
        {
            m_objRichText = p_objRichText;
        }

        public bool FindFirstElement(RT_ELEM Type)
        {
            m_iPosition = Elements(Type).Count > 0 ? 0 : -1;
            return m_iPosition == 0;
        }

        public object GetFirstElement(RT_ELEM Type)
        {
            FindFirstElement(Type);
            return Current(Type);
        }

        /// <summary>Moves Occurrence elements on; null past the last one.</summary>
        public object GetNextElement(RT_ELEM Type, int Occurrence)
        {
            m_iPosition += Occurrence;
            return Current(Type);
        }

        private object Current(RT_ELEM Type)
        {
            List<XElement> lstElements = Elements(Type);
            return m_iPosition >= 0 && m_iPosition < lstElements.Count ? new NotesRichTextDoclink(lstElements[m_iPosition]) : null;
        }

        private List<XElement> Elements(RT_ELEM Type)
        {
            // The Type argument is ignored and doc links are always returned, while Domino's
            // navigator finds the element type it is asked for.
            return m_objRichText.Descendants().Where(e => e.Name.LocalName == "doclink").ToList();
        }
    }

    /// <summary>A doc link: server, database replica, view and document of the linked note.</summary>
    public class NotesRichTextDoclink
    {
        private readonly XElement m_objElement;

        internal NotesRichTextDoclink(XElement p_objElement)
        {
            m_objElement = p_objElement;
        }

        public string ServerHint { get { return NotesDatabase.Attr(m_objElement, "server") ?? string.Empty; } }
        public string DBReplicaID { get { return NotesDatabase.Attr(m_objElement, "database") ?? string.Empty; } }
        public string ViewUNID { get { return NotesDatabase.Attr(m_objElement, "view") ?? string.Empty; } }
        public string DocUNID { get { return NotesDatabase.Attr(m_objElement, "document") ?? string.Empty; } }
        public string DisplayComment { get { return NotesDatabase.Attr(m_objElement, "description") ?? string.Empty; } }
        public string HotSpotText { get { return m_objElement.Value; } }
    }

    /// <summary>An attached file ("file" element with base64 filedata).</summary>
    public class NotesEmbeddedObject
    {
        private readonly XElement m_objFile;

        internal NotesEmbeddedObject(XElement p_objFile)
        {
            m_objFile = p_objFile;
        }

        public string Name
        {
            get { return NotesDatabase.Attr(m_objFile, "name") ?? string.Empty; }
        }

        public void ExtractFile(string Path)
        {
            XElement objData = m_objFile.Elements().FirstOrDefault(e => e.Name.LocalName == "filedata");
            File.WriteAllBytes(Path, objData == null ? new byte[0] : Convert.FromBase64String(objData.Value));
        }
    }
}
