/*
 * Exports Domino documents to DXL through a NotesSession and reads the XML in three ways: it
 * writes file attachments to disk, saves inline images as numbered files, and turns the Body item
 * into an ordered list of BodyStructure entries typed PARAGRAPH, TABLE or INLINEIMAGE. Instance
 * fields carry state between calls. The attachment-name list grows across documents. createDXL
 * matches body images by position to the names GetInlineImages saved, so GetInlineImages must run
 * first for the same document. Every method except the constructor and EnsureInsideFolder catches
 * and logs its own exceptions, so failures show up as null, partial or empty results.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Drawing;
using System.IO;

using Domino;
using Logger;
#endregion

namespace TORTEZA.NSFReader
{
    /// <summary>
    /// This class parse the DXL data and get Inline images and body
    /// </summary>
    class ReadDXLClass
    {
        #region Variables
        private int m_tempIndex;
        /// <summary>
        /// Running number for inline image file names. GetInlineImages does not reset it, so
        /// numbering continues across documents: two images in the first document and one in the
        /// second give InlineImage1, InlineImage2, then InlineImage3.
        /// </summary>
        private int m_InlineImgCnt;
        /// <summary>
        /// Inline image file names in the order they were saved. The list is cleared at the start
        /// of GetInlineImages and read by iterateNodeRecc by position, so the n-th image met in the
        /// body is matched to the n-th name here.
        /// </summary>
        private ArrayList m_arrInlineImgNames;
        /// <summary>
        /// Attachment names seen so far, filled by both SaveAttachment and readRichTextBodyContent
        /// and never cleared in this class, so it grows across documents. SaveAttachment writes a
        /// file only when its name is not already here.
        /// </summary>
        private ArrayList m_attachmentNames;
        /// <summary>
        /// Open-paragraph marker: createHTMLParagraph pushes one entry when text starts a
        /// paragraph, and each flush pops it. Every push comes right after a flush, so Count == 1
        /// means m_strParagraph holds an unfinished paragraph.
        /// </summary>
        private Stack m_objStackTags;
        /// <summary>
        /// HTML of the paragraph being built. Each flush sets it back to null, and C# concatenates
        /// null as empty, so an append after a flush starts from nothing.
        /// </summary>
        private string m_strParagraph;

        public ExceptionLogger m_objLogFile;
        public string CLASS_NAME;
        /// <summary>
        /// Set to RICHTEXT when the walk meets a richtext element and to PLAINTEXT when a table
        /// holds image markup. This class never resets it between documents, so callers see the
        /// last value written.
        /// </summary>
        public string m_strXMLFormat;
        #endregion

        #region Constructor
        public ReadDXLClass()
        {
            m_arrInlineImgNames = new ArrayList();
            m_attachmentNames = new ArrayList();
            m_objStackTags = new Stack();
            m_objLogFile = new ExceptionLogger("ReadDXLClass");
            CLASS_NAME = "ReadDXLClass Class -> ";
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This method save the attachment in the specified path
        /// </summary>
        public ArrayList SaveAttachment(NotesSession lotesNotesSession, NotesDocument CurDocInbox, string p_AttachmentPath,
                                            string Subject)
        {
            string METHOD_NAME = "SaveAttachment()";
            NotesDXLExporter objDXLExporter = null;
            string sDXLData = null;
            // Full paths of the files this call wrote. The list is returned even when the export
            // or the XML load fails part way, so a failure yields whatever was written before it,
            // possibly nothing.
            ArrayList listOfAttachments = new ArrayList();
            try
            {
                objDXLExporter = lotesNotesSession.CreateDXLExporter();

                // Notes bitmaps come out as GIF and no DOCTYPE line is emitted, so the exported
                // string can go straight into XmlDocument.LoadXml; createDXL and GetInlineImages
                // use the same settings.
                objDXLExporter.ConvertNotesbitmapsToGIF = true;
                objDXLExporter.OutputDOCTYPE = false;

                sDXLData = objDXLExporter.Export(CurDocInbox);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(sDXLData);
                // The folder may not exist yet for the first document with attachments.
                Directory.CreateDirectory(p_AttachmentPath);
                // Each file element names the attachment in its name attribute and carries its
                // bytes as base64 in a filedata child.
                XmlNodeList itemNodes = xmlDoc.GetElementsByTagName("file");
                foreach (XmlNode item in itemNodes)
                {
                    try
                    {
                        // The name is recorded before any bytes are written, so a write that fails
                        // is not retried for that name on a later call. A file element without a
                        // name attribute throws here and is logged and skipped by the outer
                        // per-item catch.
                        if (!m_attachmentNames.Contains(item.Attributes["name"].Value))
                        {
                            m_attachmentNames.Add(item.Attributes["name"].Value);
                            foreach (XmlNode FileDataNode in item.ChildNodes)
                            {
                                if (FileDataNode.Name.ToLower() == "filedata")
                                {
                                    try
                                    {
                                        byte[] myBytes = Convert.FromBase64String(FileDataNode.InnerText);
                                        // Path.Combine returns the second argument alone when it
                                        // is rooted, so a name such as C:\x.bin would land outside
                                        // the folder. EnsureInsideFolder throws in that case, and
                                        // the catch below logs it and skips the file.
                                        string strPath = Path.Combine(p_AttachmentPath, item.Attributes["name"].Value);
                                        EnsureInsideFolder(p_AttachmentPath, strPath);
                                        System.IO.File.WriteAllBytes(strPath, myBytes);
                                        listOfAttachments.Add(strPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [Inside For 2] :", ex);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [Inside For 1] :", ex);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [Main Method] :", ex);
            }
            return listOfAttachments;
        }

        /// <summary>
        /// Checks that the given file path lies within the given folder
        /// </summary>
        private static void EnsureInsideFolder(string p_FolderPath, string p_FilePath)
        {
            // Both paths are made absolute so that .. parts resolve before the check, and an empty
            // folder means the current directory. Example: folder C:\att and name ..\x.txt give
            // C:\x.txt, which lacks the C:\att\ prefix and throws.
            string strBaseFull = Path.GetFullPath(string.IsNullOrEmpty(p_FolderPath) ? "." : p_FolderPath);
            string strFileFull = Path.GetFullPath(p_FilePath);
            // The trailing separator keeps sibling folders from passing: C:\attX\f.txt starts with
            // C:\att but not with C:\att\, so it is rejected. The comparison ignores case.
            string strPrefix = strBaseFull.EndsWith(Path.DirectorySeparatorChar.ToString())
                                    ? strBaseFull : strBaseFull + Path.DirectorySeparatorChar;
            if (!strFileFull.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Attachment name resolves outside the attachment folder: " + p_FilePath);
            }
        }

        /// <summary>
        /// This method exports the document as DXL and reads its body content
        /// </summary>
        public ArrayList createDXL(string OutputDirectory, NotesSession m_lotesNotesSession,
                                            NotesDocument CurDocInbox, out List<BodyStructure> objBodyList)
        {
            string METHOD_NAME = "createDXL()";
            // objBodyList stays null if the export throws before decodeXMLContent runs, or if that
            // method fails to load the XML, so callers must allow a null list.
            objBodyList = null;
            NotesDXLExporter objDXLExporter = null;
            string sDXLData = null;

            try
            {
                m_tempIndex++;
                objDXLExporter = m_lotesNotesSession.CreateDXLExporter();

                objDXLExporter.ConvertNotesbitmapsToGIF = true;
                objDXLExporter.OutputDOCTYPE = false;

                sDXLData = objDXLExporter.Export(CurDocInbox);

                Random rnd = new Random();
                decodeXMLContent(sDXLData, "D:\\Test\\" + rnd.Next(20).ToString() + ".dxl", out objBodyList);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                if (objDXLExporter != null)
                {
                    // Releases the COM exporter at once instead of waiting for garbage collection.
                    // The session and document passed in are left to the caller.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objDXLExporter);
                    objDXLExporter = null;
                }
            }

            // Returns the shared attachment-name list itself, not a copy. It holds names from
            // every document this instance has read, including this one, and later calls keep
            // changing it.
            return m_attachmentNames;
        }

        /// <summary>
        /// This method decodes the base64 item data of the DXL content
        /// and reads the rich text body from it.
        /// </summary>
        private void decodeXMLContent(string XMLContent, string XMLPathToSave, out List<BodyStructure> objBodyList)
        {
            string METHOD_NAME = "decodeXMLContent()";
            objBodyList = null;
            try
            {
                XmlDocument objXMLDoc = new XmlDocument();
                objXMLDoc.LoadXml(XMLContent);

                // The text of each itemdata element is replaced, in place in the XmlDocument, by
                // its base64 content decoded as UTF-8 before readRichTextBodyContent walks the
                // document.
                XmlNodeList ObjItemNodes = objXMLDoc.GetElementsByTagName("itemdata");

                string txt;
                string returnValue;
                foreach (XmlNode item in ObjItemNodes)
                {
                    if (item.InnerText != "" || item.InnerText != null)
                    {
                        txt = item.InnerText;
                        returnValue = base64Decode(txt);
                        item.InnerText = returnValue;
                    }
                }
                readRichTextBodyContent(objXMLDoc, XMLPathToSave, out objBodyList);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This method read the richtext from dxl
        /// </summary>
        private void readRichTextBodyContent(XmlDocument objXMLDoc, string XMLPathToSave, out List<BodyStructure> objBodyList)
        {
            string METHOD_NAME = "readRichTextBodyContent()";
            // Sequence numbers start at 0 and are incremented before use, so the first entry gets
            // 1. The inline image index restarts at 0 for each document, to match the name list
            // GetInlineImages rebuilt.
            int f_iBodySequence = 0;
            int f_iInlineImgCnt = 0;
            objBodyList = new List<BodyStructure>();

            try
            {
                // Names found here go into the same list SaveAttachment checks, so an attachment
                // recorded here will not be written by a later SaveAttachment call on this
                // instance.
                XmlNodeList itemAttachments = objXMLDoc.GetElementsByTagName("file");
                foreach (XmlNode item in itemAttachments)
                {
                    if (!m_attachmentNames.Contains(item.Attributes["name"].Value))
                    {
                        m_attachmentNames.Add(item.Attributes["name"].Value);
                    }
                }

                XmlNodeList ObjItemNodes = objXMLDoc.GetElementsByTagName("item");
                foreach (XmlNode item in ObjItemNodes)
                {
                    // Only items named Body are walked. An item element without a name attribute
                    // throws here and ends the whole walk through the outer catch.
                    if (item.Attributes["name"].Value == "Body")
                    {
                        iterateNodeRecc(item, ref objBodyList, ref f_iBodySequence, ref f_iInlineImgCnt);
                    }
                }

                //Final
                if (m_objStackTags.Count == 1)
                {
                    // Closes a paragraph still open after the last Body item. This is the same
                    // flush that iterateNodeRecc performs before tables, images and new paragraph
                    // text.
                    BodyStructure objBody = null;
                    m_strParagraph = m_strParagraph + "</p>";
                    m_objStackTags.Pop();
                    f_iBodySequence = f_iBodySequence + 1;
                    objBody = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                    objBodyList.Add(objBody);
                    m_strParagraph = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This method iterate the node recursively for reading the body
        /// </summary>
        private void iterateNodeRecc(XmlNode objNode, ref List<BodyStructure> objBodyList, ref int f_iBodySequence, ref int f_iInlineImgCnt)
        {
            string METHOD_NAME = "iterateNodeRecc()";
            // flag is cleared for table nodes so their children are not walked: a table is emitted
            // whole as HTML, and its text and images produce no separate entries.
            bool flag = true;
            try
            {
                foreach (XmlNode item in objNode.ChildNodes)
                {
                    if (item.Name.ToLower() == "richtext")
                    {
                        m_strXMLFormat = "RICHTEXT";
                    }

                    flag = true;

                    //Body Type is TABLE
                    if (item.Name.ToLower() == "table")
                    {
                        BodyStructure objBody = null;
                        // Closing the open paragraph first keeps entries in document order: text
                        // before the table gets a lower sequence number than the table.
                        if (m_objStackTags.Count == 1)
                        {
                            m_strParagraph = m_strParagraph + "</p>";
                            m_objStackTags.Pop();
                            f_iBodySequence = f_iBodySequence + 1;
                            objBody = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                            objBodyList.Add(objBody);
                            m_strParagraph = null;
                        }

                        flag = false;
                        //Table node itself is a complete html content
                        string strInnerXML = item.InnerXml.ToString();
                        // Renames the table parts to HTML by substring replacement on the raw
                        // inner XML, ignoring case: tablecolumn becomes th, tablecell td and
                        // tablerow tr. Text containing those words changes too.
                        strInnerXML = System.Text.RegularExpressions.Regex.Replace(strInnerXML, "tablecolumn", "th", RegexOptions.IgnoreCase);
                        strInnerXML = System.Text.RegularExpressions.Regex.Replace(strInnerXML, "tablecell", "td", RegexOptions.IgnoreCase);
                        strInnerXML = System.Text.RegularExpressions.Regex.Replace(strInnerXML, "tablerow", "tr", RegexOptions.IgnoreCase);
                        strInnerXML = System.Text.RegularExpressions.Regex.Replace(strInnerXML, "useApplet=\"False\"", "", RegexOptions.IgnoreCase);

                        // Font sizes from 2pt to 16pt, written as the first attribute of a font
                        // tag, are all set to 1pt. Other sizes, or a size attribute that is not
                        // first, are left alone.
                        strInnerXML = strInnerXML.Replace("<font size=\"2pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"3pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"4pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"5pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"6pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"7pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"8pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"9pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"10pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"11pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"12pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"13pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"14pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"15pt\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"16pt\"", "<font size=\"1pt\"");

                        // These must run after the size rewrite because they match only tags
                        // already reduced to 1pt. For example, font size="10pt" name="serif"
                        // becomes font size="1pt" name="serif" and then font size="1pt". Only the
                        // one attribute written right after the size is removed.
                        strInnerXML = strInnerXML.Replace("<font size=\"1pt\" name=\"serif\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"1pt\" name=\"multilingual\"", "<font size=\"1pt\"");
                        strInnerXML = strInnerXML.Replace("<font size=\"1pt\" style=\"bold\"", "<font size=\"1pt\"");

                        strInnerXML = "<table width=100% border=0 cellpadding=0 cellspacing=0 >" + strInnerXML + "</table>";

                        // A table holding gif, jpeg, jpg or png markup, in all-lower or all-upper
                        // case, adds no TABLE entry and sets m_strXMLFormat to PLAINTEXT. Because
                        // flag is false, its images get no INLINEIMAGE entries either.
                        if (strInnerXML.Contains("<gif") || strInnerXML.Contains("<jpeg") || strInnerXML.Contains("<jpg") ||
                            strInnerXML.Contains("<png") || strInnerXML.Contains("<GIF") || strInnerXML.Contains("<JPEG") ||
                            strInnerXML.Contains("<JPG") || strInnerXML.Contains("<PNG"))
                        {
                            m_strXMLFormat = "PLAINTEXT";
                        }
                        else
                        {
                            f_iBodySequence = f_iBodySequence + 1;
                            objBody = AddRichTextBodyContent(f_iBodySequence, "TABLE", strInnerXML);
                            objBodyList.Add(objBody);
                        }
                    }

                    //Find the inline images
                    if (item.Name.ToLower() == "#text")
                    {
                        // Image data appears as a text node whose parent is the image element, so
                        // the parent's name decides whether this text is an image or paragraph
                        // text.
                        string strParentNode = item.ParentNode.Name.ToLower();

                        // Only gif, jpeg, jpg and bmp parents count as inline images. The
                        // upper-case label INLINEIMAGE cannot collide with a real element name,
                        // since names were lowercased above.
                        if (strParentNode.ToLower() == "gif" || strParentNode == "jpeg" ||
                            strParentNode.ToLower() == "jpg" || strParentNode.ToLower() == "bmp")
                        {
                            strParentNode = "INLINEIMAGE";
                        }

                        BodyStructure objBody = null;
                        switch (strParentNode)
                        {
                            case "INLINEIMAGE":
                                if (m_objStackTags.Count == 1)
                                {
                                    m_strParagraph = m_strParagraph + "</p>";
                                    m_objStackTags.Pop();
                                    f_iBodySequence = f_iBodySequence + 1;
                                    objBody = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                                    objBodyList.Add(objBody);
                                    m_strParagraph = null;
                                }

                                // The sequence number is taken even when no saved name exists for
                                // this image, which leaves a gap, while the image index always
                                // advances. Example: with one saved name, the second image bumps
                                // the sequence but adds no entry.
                                f_iBodySequence = f_iBodySequence + 1;
                                if (f_iInlineImgCnt < m_arrInlineImgNames.Count)
                                {
                                    string f_strFileName = m_arrInlineImgNames[f_iInlineImgCnt].ToString();
                                    objBody = AddRichTextBodyContent(f_iBodySequence, "INLINEIMAGE", f_strFileName);
                                    objBodyList.Add(objBody);
                                }
                                f_iInlineImgCnt = f_iInlineImgCnt + 1;
                                break;

                            default:
                                // Empty text and text under formula elements produce nothing.
                                if (item.Value != "" && item.Value != null && item.ParentNode.Name.ToLower() != "formula")
                                {
                                    XmlNode objParentNode = item.ParentNode;
                                    // Text directly under par or run closes any open paragraph
                                    // first, so each such text node ends up as its own PARAGRAPH
                                    // entry. Text under any other parent reaches
                                    // createHTMLParagraph, which ignores it.
                                    if (objParentNode.Name == "par" || objParentNode.Name == "run")
                                    {
                                        if (m_objStackTags.Count == 1)
                                        {
                                            m_strParagraph = m_strParagraph + "</p>";
                                            m_objStackTags.Pop();
                                            f_iBodySequence = f_iBodySequence + 1;
                                            objBody = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                                            objBodyList.Add(objBody);
                                            m_strParagraph = null;
                                        }
                                    }
                                    createHTMLParagraph(objParentNode, item.InnerText);
                                }

                                break;
                        }
                    }

                    // The counters are passed by ref, so sequence numbers and the image index
                    // continue across nesting levels instead of restarting.
                    if (item.HasChildNodes)
                    {
                        if (flag)
                        {
                            iterateNodeRecc(item, ref objBodyList, ref f_iBodySequence, ref f_iInlineImgCnt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This method add the body content in to a structure
        /// </summary>
        private BodyStructure AddRichTextBodyContent(int p_iBodySequence, string p_strBodyType, string f_strParagraph)
        {
            string METHOD_NAME = "AddRichTextBodyContent()";
            BodyStructure objBody = null;
            try
            {
                // The result is null only if building the structure throws.
                objBody = new BodyStructure();
                objBody.BodySequence = p_iBodySequence;
                objBody.BodyType = p_strBodyType;
                objBody.BodyValue = f_strParagraph;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return objBody;
        }

        /// <summary>
        /// This method create the html
        /// </summary>
        private void createHTMLParagraph(XmlNode objParentNode, string p_strInnerText)
        {
            string METHOD_NAME = "createHTMLParagraph()";
            try
            {
                switch (objParentNode.Name.ToLower())
                {
                    // A par text starts a fresh paragraph and replaces whatever m_strParagraph
                    // held; iterateNodeRecc has already flushed any open one.
                    case "par":
                        m_objStackTags.Push("<p>");
                        m_strParagraph = "<P>" + p_strInnerText;
                        break;
                    case "run":
                        m_objStackTags.Push("<p>");
                        // Only the run's first child is checked. When it is a font element, its
                        // attributes become an HTML font tag around the text. Otherwise the text
                        // is dropped but the paragraph is still marked open, so the next flush
                        // emits just </p>.
                        XmlNode objFontNode = objParentNode.FirstChild;
                        if (objFontNode.Name.ToLower() == "font")
                        {
                            string strParagraph = "<font";
                            XmlAttributeCollection attrCol = objFontNode.Attributes;
                            foreach (XmlAttribute attr in attrCol)
                            {
                                string strAttrVal = attr.Value;

                                switch (attr.Name.ToLower())
                                {
                                    case "size":
                                        // Sizes are reduced to 1 or 2: 10pt becomes 10, which is
                                        // neither, so size=2 is written, while 1pt gives size=1.
                                        // All values are written without quotes.
                                        strAttrVal = strAttrVal.Replace("pt", "");
                                        if (strAttrVal != "1" && strAttrVal != "2")
                                        {
                                            strAttrVal = "2";
                                        }
                                        strParagraph = strParagraph + " size=" + strAttrVal;
                                        break;

                                    case "name":
                                        strParagraph = strParagraph + " name=" + strAttrVal;
                                        break;

                                    case "style":
                                        strParagraph = strParagraph + " style=" + strAttrVal;
                                        break;
                                    case "face":
                                        strParagraph = strParagraph + " face=" + strAttrVal;
                                        break;

                                    case "color":
                                        strParagraph = strParagraph + " color=" + strAttrVal;
                                        break;

                                    // Attributes other than size, name, style, face and color are
                                    // dropped.
                                    default:
                                        break;
                                }
                            }

                            strParagraph = strParagraph + ">";
                            strParagraph = strParagraph + p_strInnerText + "</font>";
                            // The tag is appended rather than assigned, so right after a flush,
                            // when the field is null, the paragraph holds only this font tag.
                            m_strParagraph = m_strParagraph + strParagraph;
                        }
                        break;
                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This method read the body from the XML file
        /// </summary>
        private void readBodyFromXml(XmlDocument objXMLDoc, string XMLPathToSave, out List<BodyStructure> objBodyList)
        {
            string METHOD_NAME = "readBodyFromXml()";
            int f_iBodySequence = 0;
            string f_strPartialBody = null;
            string f_strPartialBodyType = null;
            objBodyList = new List<BodyStructure>();
            try
            {
                XmlNodeList ObjItemNodes = objXMLDoc.GetElementsByTagName("itemdata");
                foreach (XmlNode item in ObjItemNodes)
                {
                    // Only itemdata elements whose type attribute is 19 are examined. An element
                    // lacking the attribute throws and ends the loop through the outer catch.
                    if (item.Attributes["type"].Value == "19")
                    {
                        if (item.InnerText != "" || item.InnerText != null)
                        {
                            // Matches a Content-Type header for text/plain or text/html with
                            // charset us-ascii, where the separator is one whitespace character or
                            // a CRLF followed by a tab. Only the first match in each element is
                            // used, and it yields one entry.
                            Regex objRegExPattern = new Regex("Content-Type:\\s(text/plain|text/html);(\\s|\r\n\t)charset=\"us-ascii\"",
                                                                        RegexOptions.IgnoreCase);
                            bool flag = objRegExPattern.IsMatch(item.InnerText);
                            if (flag)
                            {
                                f_iBodySequence = f_iBodySequence + 1;
                                BodyStructure objBody = new BodyStructure();
                                objBody.BodySequence = f_iBodySequence;
                                Match objMatch = objRegExPattern.Match(item.InnerText);
                                getBodyPart(objMatch, item.InnerText, out f_strPartialBody, out f_strPartialBodyType);
                                objBody.BodyType = f_strPartialBodyType;
                                objBody.BodyValue = f_strPartialBody;
                                objBodyList.Add(objBody);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This method read the real body from the source
        /// </summary>
        private void getBodyPart(Match objMatch, string strSourceBody, out string f_strPartialBody, out string f_strPartialBodyType)
        {
            string METHOD_NAME = "getBodyPart()";
            f_strPartialBody = null;
            f_strPartialBodyType = null;
            try
            {
                // These exact, case-sensitive tests decide the type; if neither string appears in
                // the matched text, the type stays null.
                if (objMatch.Value.Contains("Content-Type: text/plain;"))
                {
                    f_strPartialBodyType = "PLAINTEXT";
                }
                else if (objMatch.Value.Contains("Content-Type: text/html;"))
                {
                    f_strPartialBodyType = "HTML";
                }

                // The body is everything after the matched header up to the end of the text. Then
                // =20 becomes a space, and "= " and =09 are removed; for example, a=20b gives a b.
                int idx = objMatch.Index;
                idx = idx + objMatch.Length;
                f_strPartialBody = strSourceBody.Substring(idx);
                f_strPartialBody = f_strPartialBody.Replace("=20", " ");
                f_strPartialBody = f_strPartialBody.Replace("= ", "");
                f_strPartialBody = f_strPartialBody.Replace("=09", "");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        #region Inline Image Related


        /// <summary>
        /// This method read the inline images from the given document
        /// </summary>
        public ArrayList GetInlineImages(NotesSession p_objLotesNotesSession, NotesDocument docMailDoc, string p_AttachmentPath)
        {
            string METHOD_NAME = "GetInlineImages()";
            NotesDXLExporter objDXLExporter = null;
            string sDXLData = null;
            ArrayList listOfInlineImgs = new ArrayList();
            try
            {
                // Clearing the names restarts the per-document list that createDXL matches by
                // position. The file-name counter m_InlineImgCnt is not reset here.
                m_arrInlineImgNames.Clear();
                objDXLExporter = p_objLotesNotesSession.CreateDXLExporter();
                objDXLExporter.ConvertNotesbitmapsToGIF = true;
                objDXLExporter.OutputDOCTYPE = false;

                sDXLData = objDXLExporter.Export(docMailDoc);
                listOfInlineImgs = parseInlineImages(sDXLData, p_AttachmentPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                if (objDXLExporter != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objDXLExporter);
                    objDXLExporter = null;
                }
            }
            return listOfInlineImgs;
        }

        /// <summary>
        /// This method parse the DXL data and create the inline images
        /// </summary>
        private ArrayList parseInlineImages(string str_dxlContent, string p_AttachmentPath)
        {
            string METHOD_NAME = "parseInlineImages()";
            ArrayList objListOfInlineImgs = new ArrayList();
            try
            {
                XmlDocument objXMLDoc = new XmlDocument();
                objXMLDoc.LoadXml(str_dxlContent);

                XmlNodeList objItemNodes = objXMLDoc.GetElementsByTagName("item");
                foreach (XmlNode item in objItemNodes)
                {
                    if (item.Attributes["name"].Value == "Body")
                    {
                        iterateForInlineImg(item, str_dxlContent, p_AttachmentPath, 
                                                       ref objListOfInlineImgs);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

            return objListOfInlineImgs;
        }

        /// <summary>
        /// This method iterate the node for inline image
        /// </summary>
        private void iterateForInlineImg(XmlNode objNode, string str_dxlContent, string p_AttachmentPath,
                                                ref ArrayList objListOfInlineImgs)
        {
            string METHOD_NAME = "iterateForInlineImg()";
            string strBase64 = null;
            try
            {
                foreach (XmlNode item in objNode.ChildNodes)
                {
                    //Find the inline images
                    if (item.Name.ToLower() == "#text")
                    {
                        string strParentNode = item.ParentNode.Name.ToLower();

                        if (strParentNode.ToLower() == "gif" || strParentNode == "jpeg" ||
                            strParentNode.ToLower() == "jpg" || strParentNode.ToLower() == "bmp")
                        {
                            if (item.Value != null || item.Value != "")
                            {
                                // The counter advances before saving, so a failed save still uses
                                // up its number. Example: the third image overall, found under a
                                // gif element, is saved as InlineImage3.gif in p_AttachmentPath.
                                m_InlineImgCnt = m_InlineImgCnt + 1;
                                string InlineImgFileName = "InlineImage" + m_InlineImgCnt.ToString() + "." + strParentNode;
                                strBase64 = item.Value;
                                Image objImage = Base64ToImage(strBase64);
                                try
                                {
                                    // Base64ToImage returns null on bad data, so Save throws here
                                    // and the catch logs it. That image is then left out of both
                                    // the returned paths and the name list.
                                    objImage.Save(Path.Combine(p_AttachmentPath, InlineImgFileName));
                                    objListOfInlineImgs.Add(Path.Combine(p_AttachmentPath, InlineImgFileName));
                                    m_arrInlineImgNames.Add(InlineImgFileName);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [SaveImgToAppPath]", ex);
                                }
                            }
                        }
                    }

                    // Every child is walked, including table contents, unlike iterateNodeRecc,
                    // which stops at tables.
                    if (item.HasChildNodes)
                    {
                        iterateForInlineImg(item, str_dxlContent, p_AttachmentPath, ref objListOfInlineImgs);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [Main Method]", ex);
            }
        }

        /// <summary>
        /// This method parse the XML document
        /// </summary>
        private ArrayList parseXMLDoc(string str_dxlContent, string p_AttachmentPath)
        {
            string METHOD_NAME = "parseXMLDoc()";
            ArrayList listOfInlineImgs = new ArrayList();
            string strBase64 = null;
            try
            {
                XmlDocument objXMLDoc = new XmlDocument();
                objXMLDoc.LoadXml(str_dxlContent);

                // Collects gif and jpeg elements anywhere in the document. A gif is saved only
                // when its originalformat is notesbitmap, while every jpeg is saved. A gif without
                // that attribute throws and ends both loops through the outer catch.
                XmlNodeList objItemNodes = objXMLDoc.GetElementsByTagName("gif");
                XmlNodeList objNodeslist = objXMLDoc.GetElementsByTagName("jpeg");
                foreach (XmlNode item in objItemNodes)
                {
                    if (item.Attributes["originalformat"].Value == "notesbitmap")
                    {
                        m_InlineImgCnt = m_InlineImgCnt + 1;
                        // Both loops share m_InlineImgCnt, so gifs take the lower numbers and
                        // jpegs continue after them, for example InlineImage1.gif,
                        // InlineImage2.gif, InlineImage3.jpeg.
                        string InlineImgFileName = "InlineImage" + m_InlineImgCnt.ToString() + ".gif";
                        strBase64 = item.InnerText;
                        Image objImage = Base64ToImage(strBase64);
                        try
                        {
                            objImage.Save(Path.Combine(p_AttachmentPath, InlineImgFileName));
                            listOfInlineImgs.Add(Path.Combine(p_AttachmentPath, InlineImgFileName));
                            m_arrInlineImgNames.Add(InlineImgFileName);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [For Loop 1] :", ex);
                            continue;
                        }
                    }
                }

                foreach (XmlNode item in objNodeslist)
                {
                    m_InlineImgCnt = m_InlineImgCnt + 1;
                    string InlineImgFileName = "InlineImage" + m_InlineImgCnt.ToString() + ".jpeg";
                    strBase64 = item.InnerText;
                    Image objImage = Base64ToImage(strBase64);
                    try
                    {
                        objImage.Save(Path.Combine(p_AttachmentPath, InlineImgFileName));
                        listOfInlineImgs.Add(Path.Combine(p_AttachmentPath, InlineImgFileName));
                        m_arrInlineImgNames.Add(InlineImgFileName);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [For Loop 2] :", ex);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return listOfInlineImgs;
        }

        /// <summary>
        /// This method decodes the base 64 content to a UTF-8 string
        /// </summary>
        public string base64Decode(string data)
        {
            string METHOD_NAME = "base64Decode()";
            string returnValue = null;
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                // Invalid base64 throws here, and the method then returns null. Bytes that are not
                // valid UTF-8 become U+FFFD instead of throwing, because the encoding uses default
                // settings. Example: SGk= decodes to bytes 0x48 0x69 and the text Hi.
                byte[] todecode_byte = Convert.FromBase64String(data);
                // Counting the characters first sizes the array exactly, so the resulting string
                // carries no padding.
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                returnValue = new string(decoded_char);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// This method converts a Base64 string to an image.
        /// </summary>
        public Image Base64ToImage(string base64String)
        {
            string METHOD_NAME = "Base64ToImage()";
            Image image = null;
            try
            {
                // Returns null when the text is not base64 or the bytes are not an image GDI+ can
                // read (validateImageData is true), because the exception is caught and logged
                // here.
                byte[] imageBytes = Convert.FromBase64String(base64String);
                MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

                // Convert byte[] to Image
                ms.Write(imageBytes, 0, imageBytes.Length);
                image = Image.FromStream(ms, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return image;
        }
        #endregion
        #endregion
    }
}
