/*
 * Builds messaging items from XML read out of an OLM zip archive: contact fields onto a
 * ContactItem, and calendar appointments onto AppointmentItems. CreateCalendars reads the byte
 * span of the calendar XML entry in m_objCalendarXML and resolves its Calendar folder. It then
 * hands the text to readCalendarProperties, which builds one item per appointment node, adds a
 * recurrence description through SetRecurrenceString and raises eCalendar. The resulting
 * ZipFileObjectEntry is stored in m_objFolderWiseList under its folder ID, so
 * CreateCalendarOnDemand can later reopen the archive at FileName and re-read the same span. Every
 * method returns early while the shared m_bStopProcess flag is set, and logs exceptions through
 * m_objLogFile instead of throwing them to the caller.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using Logger;
using TORTEZA.SysReader2Helper;

namespace TORTEZA.OLMReader
{
    public partial class ZipFile
    {
        /// <summary>
        /// This function is used for creating the complete MAPI properties for the contact
        /// using the contact's xml data
        /// </summary>
        /// <param name="p_objContactNode"></param>
        /// <param name="p_objContactItem"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessingSingleNode(System.Xml.XmlNode p_objContactNode, ref ContactItem p_objContactItem)
        {

            string FUNCTION_NAME = "ProcessingSingleNode";
            XmlElement objXMLElement = null;
            XmlNode categories = null;
            XmlNode otherIM = null;
            string imaddress = "";
            string categoryName = "";
            Attachment _att = null;
            try
            {
                // The shared stop flag is checked before any field is touched, so a stopped run
                // leaves the contact item exactly as the caller passed it.
                if (m_bStopProcess == true)
                {
                    return;
                }
                if (p_objContactNode == null)
                {
                    return;
                }
                // A node that is not an element makes this cast throw; the outer catch logs it. An
                // exception at any later point keeps the fields already set on the item and skips
                // all the rest.
                objXMLElement = (XmlElement)p_objContactNode;

                // GetElementsByTagName searches every descendant by name, and indexing past the
                // end of an XmlNodeList gives null. A missing element therefore leaves the
                // property unchanged, and only the first match is ever used. The same pattern
                // repeats for each scalar field below.
                if (objXMLElement.GetElementsByTagName("OPFContactCopyFirstName")[0] != null)
                {
                    p_objContactItem.FirstName = objXMLElement.GetElementsByTagName("OPFContactCopyFirstName")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyLastName")[0] != null)
                {
                    p_objContactItem.LastName = objXMLElement.GetElementsByTagName("OPFContactCopyLastName")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyMiddleName")[0] != null)
                {
                    p_objContactItem.MiddleName = objXMLElement.GetElementsByTagName("OPFContactCopyMiddleName")[0].InnerText;
                }

                // Cloning detaches the node, so the absolute // path searches only this contact's
                // copy and not the whole owning document. Only the first address found under each
                // of the three lists is kept, filling Email1, Email2 and Email3 in that order.
                XmlNodeList contactemail1 = p_objContactNode.Clone().SelectNodes("//OPFContactCopyDefaultEmailAddress//contactEmailAddress");
                if (contactemail1 != null && contactemail1.Count > 0 && contactemail1[0].Attributes["OPFContactEmailAddressAddress"].Value != null)
                {
                    p_objContactItem.Email1Address = contactemail1[0].Attributes["OPFContactEmailAddressAddress"].Value;
                }
                XmlNodeList contactemail2 = p_objContactNode.Clone().SelectNodes("//OPFContactCopyEmailAddressList1//contactEmailAddress");
                if (contactemail2 != null && contactemail2.Count > 0 && contactemail2[0].Attributes["OPFContactEmailAddressAddress"].Value != null)
                {
                    p_objContactItem.Email2Address = contactemail2[0].Attributes["OPFContactEmailAddressAddress"].Value;
                }
                XmlNodeList contactemail3 = p_objContactNode.Clone().SelectNodes("//OPFContactCopyEmailAddressList2//contactEmailAddress");
                if (contactemail3 != null && contactemail3.Count > 0 && contactemail3[0].Attributes["OPFContactEmailAddressAddress"].Value != null)
                {
                    p_objContactItem.Email3Address = contactemail3[0].Attributes["OPFContactEmailAddressAddress"].Value;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyAnniversary")[0] != null)
                {
                    // readHeaderDateValues returns the text for the named date element and
                    // Convert.ToDateTime turns it into a DateTime. Text that does not convert
                    // throws, and the outer catch then stops filling the remaining fields.
                    p_objContactItem.Anniversary = Convert.ToDateTime(readHeaderDateValues("OPFContactCopyAnniversary", objXMLElement));
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyAssistantPhone")[0] != null)
                {
                    p_objContactItem.AssistantTelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyAssistantPhone")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBirthday")[0] != null)
                {
                    p_objContactItem.Birthday = Convert.ToDateTime(readHeaderDateValues("OPFContactCopyBirthday", objXMLElement));
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCompany")[0] != null)
                {
                    p_objContactItem.Companies = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCompany")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCountry")[0] != null)
                {
                    p_objContactItem.BusinessAddressCountry = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCountry")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessState")[0] != null)
                {
                    p_objContactItem.BusinessAddressState = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessState")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCity")[0] != null)
                {
                    p_objContactItem.BusinessAddressCity = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessCity")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessDepartment")[0] != null)
                {
                    p_objContactItem.Department = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessDepartment")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessFax")[0] != null)
                {
                    p_objContactItem.BusinessFaxNumber = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessFax")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessHomePage")[0] != null)
                {
                    p_objContactItem.BusinessHomePage = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessHomePage")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessPhone")[0] != null)
                {
                    p_objContactItem.BusinessTelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessPhone")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessPhone2")[0] != null)
                {
                    p_objContactItem.Business2TelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessPhone2")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessStreetAddress")[0] != null)
                {
                    p_objContactItem.BusinessAddressStreet = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessStreetAddress")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessTitle")[0] != null)
                {
                    p_objContactItem.JobTitle = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessTitle")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyBusinessZip")[0] != null)
                {
                    p_objContactItem.BusinessAddressPostalCode = objXMLElement.GetElementsByTagName("OPFContactCopyBusinessZip")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyCellPhone")[0] != null)
                {
                    p_objContactItem.MobileTelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyCellPhone")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomePhone")[0] != null)
                {
                    p_objContactItem.HomeTelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyHomePhone")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomePhone2")[0] != null)
                {
                    p_objContactItem.Home2TelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactCopyHomePhone2")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeCountry")[0] != null)
                {
                    p_objContactItem.HomeAddressCountry = objXMLElement.GetElementsByTagName("OPFContactCopyHomeCountry")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeCity")[0] != null)
                {
                    p_objContactItem.HomeAddressCity = objXMLElement.GetElementsByTagName("OPFContactCopyHomeCity")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeFax")[0] != null)
                {
                    p_objContactItem.HomeFaxNumber = objXMLElement.GetElementsByTagName("OPFContactCopyHomeFax")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeState")[0] != null)
                {
                    p_objContactItem.HomeAddressState = objXMLElement.GetElementsByTagName("OPFContactCopyHomeState")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeStreetAddress")[0] != null)
                {
                    p_objContactItem.HomeAddressStreet = objXMLElement.GetElementsByTagName("OPFContactCopyHomeStreetAddress")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeWebPage")[0] != null)
                {
                    p_objContactItem.WebPage = objXMLElement.GetElementsByTagName("OPFContactCopyHomeWebPage")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyHomeZip")[0] != null)
                {
                    p_objContactItem.HomeAddressPostalCode = objXMLElement.GetElementsByTagName("OPFContactCopyHomeZip")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyInterests")[0] != null)
                {
                    p_objContactItem.Hobby = objXMLElement.GetElementsByTagName("OPFContactCopyInterests")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyNickName")[0] != null)
                {
                    p_objContactItem.NickName = objXMLElement.GetElementsByTagName("OPFContactCopyNickName")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyPager")[0] != null)
                {
                    p_objContactItem.PagerNumber = objXMLElement.GetElementsByTagName("OPFContactCopyPager")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyNotesPlain")[0] != null)
                {
                    // The plain-text notes of the contact become the item's Body.
                    p_objContactItem.Body = objXMLElement.GetElementsByTagName("OPFContactCopyNotesPlain")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopySpousesName")[0] != null)
                {
                    p_objContactItem.Spouse = objXMLElement.GetElementsByTagName("OPFContactCopySpousesName")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactMainPhone")[0] != null)
                {
                    p_objContactItem.PrimaryTelephoneNumber = objXMLElement.GetElementsByTagName("OPFContactMainPhone")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyChildren")[0] != null)
                {
                    p_objContactItem.Children = objXMLElement.GetElementsByTagName("OPFContactCopyChildren")[0].InnerText;
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopySetNameSuffix")[0] != null)
                {
                    p_objContactItem.Suffix = objXMLElement.GetElementsByTagName("OPFContactCopySetNameSuffix")[0].InnerText;
                }
                // A photo attachment is only made when this element's text is exactly "1" and an
                // OPFContactAddPicture element also exists; any other value adds nothing.
                if (objXMLElement.GetElementsByTagName("OPFContactCopyContactImage")[0] != null)
                {
                    if (objXMLElement.GetElementsByTagName("OPFContactCopyContactImage")[0].InnerText == "1")
                    {
                        // This inner try keeps a failure while building the photo attachment from
                        // aborting the contact, so the title, categories and IM addresses below
                        // are still read.
                        try
                        {
                            if (objXMLElement.GetElementsByTagName("OPFContactAddPicture")[0] != null)
                            {
                                ((GenericMessageItem)p_objContactItem).Attachments = new ArrayList();
                                // The Attachments list set just above is a new ArrayList, so after
                                // this block the contact holds this single attachment, flagged as
                                // the contact photo. Its FileSize comes from the length of the
                                // attachment's AsArray.
                                _att = new Attachment();
                                _att.FileSize = _att.AsArray.Length;
                                _att.AttachmentContactPhoto = true;
                                ((GenericMessageItem)p_objContactItem).Attachments.Add(_att);
                                _att = null;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
                if (objXMLElement.GetElementsByTagName("OPFContactCopyTitle")[0] != null)
                {
                    p_objContactItem.Title = objXMLElement.GetElementsByTagName("OPFContactCopyTitle")[0].InnerText;
                }

                // The category list is found inside a clone for the same scoping reason as the
                // e-mail lists. Each child carrying OPFCategoryCopyName adds its name and a comma;
                // for example, children "Work" and "Family" build "Work,Family,", which the trim
                // below turns into "Work,Family".
                categories = p_objContactNode.Clone().SelectSingleNode("//OPFContactCopyCategoryList");
                if (categories != null)
                {
                    foreach (XmlNode cat in categories)
                    {
                        if (cat.Attributes["OPFCategoryCopyName"] != null)
                        {
                            categoryName = categoryName + cat.Attributes["OPFCategoryCopyName"].Value + ",";
                        }
                    }
                }
                // With no named category, Categories keeps whatever value it already had instead
                // of being set to an empty string.
                if (!string.IsNullOrEmpty(categoryName))
                {
                    p_objContactItem.Categories = categoryName.TrimEnd(new char[] { ',' });
                }

                // IM addresses use the same gather-and-join pattern as categories, reading the
                // OPFContactEmailAddressAddress attribute of each child of the IM list.
                otherIM = p_objContactNode.Clone().SelectSingleNode("//OPFContactCopyIMAddressList");
                if (otherIM != null)
                {
                    foreach (XmlNode im in otherIM)
                    {
                        if (im.Attributes["OPFContactEmailAddressAddress"] != null)
                        {
                            imaddress = imaddress + im.Attributes["OPFContactEmailAddressAddress"].Value + ",";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(imaddress))
                {
                    p_objContactItem.IMAddress = imaddress.TrimEnd(new char[] { ',' });
                }
            }
            catch (System.Exception e)
            {
                // Errors are only logged, so the caller cannot tell a fully filled contact from a
                // partly filled one.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, e);
            }
            finally
            {
                // Clearing these locals only drops references. The contact item passed by ref
                // keeps every value assigned before an exception.
                objXMLElement = null;
                categories = null;
                otherIM = null;
                categoryName = null;
                imaddress = null;
                FUNCTION_NAME = null;
                _att = null;
            }
        }

        /// <summary>
        /// This function is for pasring the calendars for the Xml files
        /// </summary>
        /// <param name="zipFile"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateCalendars(FileStream zipFile)
        {
            string FUNCTION_NAME = "CreateCalendars";
            FolderID objFolderID = null;
            Hashtable m_objCalendarids = null;
            ZipFileObjectEntry m_offset = null;
            string m_data = null;
            string fullfoldername = null;
            FolderID objtmpFolderid = null;
            string m_strKey = null;
            try
            {
                // When the stop flag is set, nothing is read and no folder entry is registered.
                if (m_bStopProcess == true)
                {
                    return;
                }
                // Only the byte range recorded for the calendar XML entry is read from the archive
                // stream. Empty or null text returns before any folder lookup, so no entry is
                // added to m_objFolderWiseList.
                m_data = readData(zipFile, m_objCalendarXML.StartOffset, m_objCalendarXML.EndOffset);
                if (string.IsNullOrEmpty(m_data))
                    return;
                // The same replacement is applied in CreateCalendarOnDemand. Both passes must
                // parse identical text, so the appointment nodes come out in the same order.
                m_data = m_data.Replace("]>", "]/>");
                // The folder path comes from the directory part of the entry name, with
                // backslashes turned into forward slashes before the prefix checks.
                fullfoldername = Path.GetDirectoryName(m_objCalendarXML.FileName);
                if (fullfoldername.Contains("\\"))
                {
                    fullfoldername = fullfoldername.Replace("\\", "/");
                }
                // The prefix is removed by replacing it with a space and trimming, which also
                // lowercases the whole path. For example, "Local/Calendar/Work" becomes "
                // calendar/work" and then "calendar/work". Paths without either prefix keep their
                // case.
                if (fullfoldername.ToLower().StartsWith("local/"))
                {
                    fullfoldername = fullfoldername.ToLower().Replace("local/", " ").Trim();
                }
                // Runs after the local/ check, so "local/accounts/x" first becomes "accounts/x"
                // and then "x".
                if (fullfoldername.ToLower().StartsWith("accounts/"))
                {
                    fullfoldername = fullfoldername.ToLower().Replace("accounts/", " ").Trim();
                }
                // The returned FolderID, not the ref argument, is what keys the ID list, the zip
                // entry and the folder-wise list below.
                objtmpFolderid = FindFolder(fullfoldername, ref objFolderID, TORTEZA.SysMessagingItems.FolderType.Calendar);
                // A fresh table is filled by readCalendarProperties with one entry per appointment
                // it builds, mapping the appointment's unique ID to its 1-based position in the
                // XML.
                m_objCalendarids = new Hashtable();
                readCalendarProperties(m_data, objtmpFolderid, ref m_objCalendarids, fullfoldername);
                // The entry bundles the archive offsets, the folder and the ID table, which is
                // everything CreateCalendarOnDemand needs to find and re-read this XML later.
                m_offset = new ZipFileObjectEntry(m_objCalendarXML, null, objtmpFolderid, m_objCalendarids);

                // Associate the current Zip entry object with folder path.
                m_strKey = m_objCalendarXML.FileName;
                // Entries are grouped by folder ID. An existing group gets this calendar file
                // added under its entry name; otherwise a new group is created with its type set
                // to Calendar.
                if (m_objFolderWiseList.ContainsKey(objtmpFolderid.m_strFolderID))
                {
                    m_objFolderWiseList[objtmpFolderid.m_strFolderID].m_objListCalendar.Add(m_strKey, m_offset);
                }
                else
                {
                    ObjectList objZipItemAttribute = new ObjectList();
                    objZipItemAttribute.folderType = TORTEZA.SysMessagingItems.FolderType.Calendar;
                    objZipItemAttribute.m_objListCalendar.Add(m_strKey, m_offset);
                    m_objFolderWiseList.Add(objtmpFolderid.m_strFolderID, objZipItemAttribute);
                    objZipItemAttribute = null;
                }
                m_strKey = null;
            }
            catch (System.Exception e)
            {
                // Only the exception message is logged here, not the exception object.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Zipreader class -> CreateCalendars() : " + e.Message);
            }
            finally
            {
                objFolderID = null;
                m_objCalendarids = null;
                m_offset = null;
                FUNCTION_NAME = null;
                m_strKey = null;
                m_data = null;
                fullfoldername = null;
                objtmpFolderid = null;
            }
        }

        /// <summary>
        /// This function reads a single calendar from the zip file when it is requested
        /// </summary>
        /// <param name="p_objZipEntry"></param>
        /// <param name="p_objAppointmentId"></param>
        /// <param name="p_objAppointment"></param>
        /// <param name="p_objmode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateCalendarOnDemand(ZipFileObjectEntry p_objZipEntry, AppointmentID p_objAppointmentId, ref AppointmentItem p_objAppointment, TORTEZA.MailExaminerCommon.Mode p_objmode)
        {
            string FUNCTION_NAME = "CreateCalendarOnDemand";
            FileStream objZipStream = null;
            string m_data = null;
            try
            {
                // A set stop flag returns before the archive is opened, leaving the appointment
                // item untouched.
                if (m_bStopProcess == true)
                {
                    return;
                }
                // Each on-demand call opens its own read-only stream on the archive file,
                // independent of the stream used by CreateCalendars, and closes it in the finally
                // block.
                objZipStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                // Reads the same byte span that was stored in the zip entry when CreateCalendars
                // registered it.
                m_data = readData(objZipStream, p_objZipEntry.m_objZipOffsetEntry.StartOffset, p_objZipEntry.m_objZipOffsetEntry.EndOffset);
                if (string.IsNullOrEmpty(m_data))
                    return;
                // The text replacement and the folder path steps below repeat those in
                // CreateCalendars, so the on-demand read sees the same XML and the same folder
                // name as the enumeration pass.
                m_data = m_data.Replace("]>", "]/>");
                string fullfoldername = Path.GetDirectoryName(p_objZipEntry.m_objZipOffsetEntry.FileName);
                if (fullfoldername.Contains("\\"))
                {
                    fullfoldername = fullfoldername.Replace("\\", "/");
                }
                if (fullfoldername.ToLower().StartsWith("local/"))
                {
                    fullfoldername = fullfoldername.ToLower().Replace("local/", " ").Trim();
                }
                if (fullfoldername.ToLower().StartsWith("accounts/"))
                {
                    fullfoldername = fullfoldername.ToLower().Replace("accounts/", " ").Trim();
                }
                // The requested ID is set on the item before parsing, so it carries that ID even
                // if the property read below fails.
                p_objAppointment.Appointment_ID = p_objAppointmentId;
                ReadCalendarPropertiesOnDemand(m_data, p_objAppointmentId, ref p_objAppointment, p_objmode, fullfoldername, p_objZipEntry);
            }
            catch (System.Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, "Zipreader class -> CreateCalendars() : " + e.Message);
            }
            finally
            {
                // The stream is closed on every path, including early returns and exceptions.
                if (objZipStream != null)
                    objZipStream.Close();
                objZipStream = null;
            }
        }

        /// <summary>
        /// This function is for getting the details of the calendar using the xml data
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="p_objFolderID"></param>
        /// <param name="p_objIDList"></param>
        /// <param name="p_strFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void readCalendarProperties(string xmlData, TORTEZA.SysMessagingItems.FolderID p_objFolderID, ref Hashtable p_objIDList, string p_strFolderPath)
        {
            string FUNCTION_NAME = "readCalendarProperties";
            AppointmentID m_objUniqueID = null;
            AppointmentItem m_objAppointment = null;
            XmlDocument m_objXMLDocument = null;
            XmlNodeList m_objXMLNodeList = null;
            try
            {
                // A parse failure is only logged, and the selection below still runs on whatever
                // the document holds.
                m_objXMLDocument = new XmlDocument();
                try
                {
                    m_objXMLDocument.LoadXml(xmlData);
                }
                catch (Exception x)
                {
                    m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[Load Xml]", x);
                }
                // Selects the appointment elements that are children of a root element named
                // appointments. Other root names give an empty list and no items.
                m_objXMLNodeList = m_objXMLDocument.SelectNodes("appointments/appointment");
                int i = 0;
                // The display path uses backslashes and is wrapped as MAILBOX_PATH_SEP, mailbox
                // name, backslash, path, backslash. For example, "calendar/work" in mailbox "M"
                // becomes MAILBOX_PATH_SEP + "M\calendar\work\". The slash form is still what
                // addCalendartoPSTExec receives.
                string m_strFolderPath = p_strFolderPath;
                if (m_strFolderPath.Contains("/"))
                {
                    m_strFolderPath = m_strFolderPath.Replace("/", "\\");
                }
                m_strFolderPath = ZipFile.MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + "\\" + m_strFolderPath + "\\";
                foreach (XmlNode lastnode in m_objXMLNodeList)
                {
                    try
                    {
                        // Stopping ends the loop. Appointments already handled stay in the ID
                        // table and have already been sent to eCalendar subscribers.
                        if (m_bStopProcess == true)
                        {
                            break;
                        }
                        XmlElement objXMLElement = (XmlElement)lastnode;
                        // The counter rises before anything that can fail, so a failed appointment
                        // still uses up its number. Each stored ordinal therefore equals the
                        // 1-based position of the node in the selected list.
                        i++;
                        string m_strKey = m_objCalendarXML.FileName + "_" + i;
                        // A new GUID is made for every appointment on every call, so the same
                        // appointment gets a different ID each time the calendar XML is
                        // enumerated.
                        string m_strTempAppointmentid = Guid.NewGuid().ToString();
                        m_objUniqueID = new AppointmentID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID,
                        p_objFolderID.m_strFolderID, m_strTempAppointmentid);
                        m_strTempAppointmentid = null;
                        m_objAppointment = new AppointmentItem();
                        m_objAppointment.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Appointment;
                        m_objAppointment.Appointment_ID = m_objUniqueID;
                        m_objAppointment.FolderPath = m_strFolderPath;
                        // Fills the item from the element using the scan mode from
                        // m_objScanParams. Everything after this depends on the fields it sets,
                        // including IsRecurring.
                        addCalendartoPSTExec(objXMLElement, ref m_objAppointment, m_objScanParams.m_objMode, p_strFolderPath);
                        // Only recurring appointments get a recurrence description; the string of
                        // others is left as the new item had it.
                        if (m_objAppointment.IsRecurring)
                        {
                            SetRecurrenceString(ref m_objAppointment);
                        }
                        objXMLElement = null;
                        string m_strID = m_objUniqueID.GetUniqueID();
                        // The ID is recorded only after the item is fully built. A failure earlier
                        // in this iteration leaves no entry, is logged by the inner catch, and the
                        // loop moves on to the next node.
                        p_objIDList.Add(m_strID, i);
                        // Subscribers are called once for each successfully built appointment, in
                        // document order; with no subscriber the item is simply dropped after its
                        // ID is recorded.
                        if (eCalendar != null)
                            eCalendar(m_objAppointment);
                    }
                    catch (System.Exception e)
                    {
                        m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[Error at iterating calendars::]", e);
                    }
                }
                m_strFolderPath = null;
            }
            catch (System.Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[Error outside for loop] ::", e);
            }
            finally
            {
                m_objUniqueID = null;
                m_objAppointment = null;
                m_objXMLDocument = null;
                m_objXMLNodeList = null;
                FUNCTION_NAME = null;
            }
        }

        /// <summary>
        /// To set the recurrence string of recurring calendars
        /// Generally opf files do not have recurrence object element, hence this function
        /// uses the calendar properties like recurrence type, end date etc to create the recurrence string
        /// which is later compared with the recurrence string of calendars in the PST for grouping
        /// the calendars under once recurring calendar
        /// </summary>
        /// <param name="p_objAppointmentItem"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetRecurrenceString(ref AppointmentItem p_objAppointmentItem)
        {
            string FUNCTION_NAME = "readCalendarProperties";
            Recurrence p_objRecurrence = null;
            string m_stroutput = null;
            DateTime m_objStartDate;
            DateTime m_objEndDate;
            Daily m_objDaily = null;
            Weekly m_objWeekly = null;
            Monthly m_objMonthly = null;
            Yearly m_objYearly = null;
            string m_strStartTime = null;
            try
            {
                // Repeats the caller's check, so a non-recurring item passed in directly keeps its
                // RecurrenceString unchanged.
                if (p_objAppointmentItem.IsRecurring)
                {
                    // The time range uses the current culture's short time format; for example,
                    // under en-US a 9 to 10 meeting gives "9:00 AM to 10:00 AM". All dates below
                    // also use the culture's short date format, so the same appointment yields
                    // different text under different cultures.
                    m_strStartTime = p_objAppointmentItem.Start.ToShortTimeString() + " to " + p_objAppointmentItem.End.ToShortTimeString();
                    p_objRecurrence = p_objAppointmentItem.RecurrenceObject;
                    m_objStartDate = p_objRecurrence.RecurrenceStartDate;
                    if (p_objRecurrence != null)
                    {
                        // The pattern is matched by its lowercased name against daily, weekly,
                        // monthly and yearly. Any other pattern leaves the output null, and that
                        // null is still assigned below.
                        string m_strRecurrenceType = p_objRecurrence.RecurrencePattern.ToString();
                        if (m_strRecurrenceType.ToLower().Equals("daily"))
                        {
                            m_objDaily = p_objRecurrence.DailyRecurrence;
                            if (m_objDaily.NoEndDate)
                            {
                                // Every-weekday rules ignore the interval. Otherwise an interval
                                // of 1 or less uses the singular "day" wording.
                                if (m_objDaily.EveryWeekDay)
                                {
                                    m_stroutput = "Occurs every weekday effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    int m_intInterVal = m_objDaily.Interval;
                                    if (m_intInterVal > 1)
                                    {
                                        // With interval 3 and no end date this yields "Occurs
                                        // everey 3days effective <start> from <time range>". There
                                        // is no space before "days", and the exact literal text is
                                        // what the item receives.
                                        m_stroutput = "Occurs everey " + m_intInterVal + "days effective " +
                                                      m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                    }
                                    else
                                    {
                                        m_stroutput = "Occurs everey day effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                    }
                                }
                            }
                            else
                            {
                                // The end date is read only for rules that have one, and adds "
                                // until <end>" after the start date.
                                m_objEndDate = p_objRecurrence.RecurrenceEndDate;
                                if (m_objDaily.EveryWeekDay)
                                {
                                    m_stroutput = "Occurs every weekday effective " + m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    int interval = m_objDaily.Interval;
                                    if (interval > 1)
                                    {
                                        m_stroutput = "Occurs everey " + interval + "days effective " +
                                                      m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                    }
                                    else
                                    {
                                        m_stroutput = "Occurs everey day effective " + m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                    }
                                }
                            }
                        }
                        else if (m_strRecurrenceType.ToLower().Equals("weekly"))
                        {
                            // The week-day text is passed through MapWeekDays by ref before it is
                            // inserted, so the string shown is whatever that mapping produces.
                            m_objWeekly = p_objRecurrence.WeeklyRecurrence;
                            int m_intInterVal = m_objWeekly.Interval;
                            string m_strDaysInWeek = m_objWeekly.WeekDays;
                            MapWeekDays(ref m_strDaysInWeek);
                            if (m_objWeekly.NoEndDate)
                            {
                                // An interval of 1 or less drops the "N weeks on" part. For
                                // example, weekly on the mapped days gives "Occurs every <days>
                                // effective <start> from <time range>".
                                if (m_intInterVal > 1)
                                {
                                    m_stroutput = "Occurs every " + m_intInterVal + " weeks on " + m_strDaysInWeek + " effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    m_stroutput = "Occurs every " + m_strDaysInWeek + " effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                            else
                            {
                                m_objEndDate = p_objRecurrence.RecurrenceEndDate;
                                if (m_intInterVal > 1)
                                {
                                    m_stroutput = "Occurs every " + m_intInterVal + " weeks on " + m_strDaysInWeek + " effective " +
                                                  m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    m_stroutput = "Occurs every " + m_strDaysInWeek + " effective " + m_objStartDate.ToShortDateString() + " until " +
                                                  m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                        }
                        else if (m_strRecurrenceType.ToLower().Equals("monthly"))
                        {
                            m_objMonthly = p_objRecurrence.MonthlyRecurrence;
                            // The monthly subtype decides the wording: Daily prints the day of the
                            // month, Weekly prints RepeatforUnit, and any other subtype leaves the
                            // output null. Unlike the daily and weekly forms, the interval is
                            // always printed, even when it is 1.
                            RecSubType m_objRecSubType = m_objMonthly.RecSubType; //get monthly recurrence type
                            int m_intInterVal = m_objMonthly.Interval;
                            if (m_objMonthly.NoEndDate)
                            {
                                if (m_objRecSubType == RecSubType.Daily)
                                {
                                    // With day 15 and interval 1 this gives "Occurs day 15 of
                                    // every 1 months effective <start> from <time range>".
                                    m_stroutput = "Occurs day " + m_objMonthly.DayOfMonth + " of every " + m_intInterVal + " months effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else if (m_objRecSubType == RecSubType.Weekly)
                                {
                                    m_stroutput = "Occurs the " + m_objMonthly.RepeatforUnit + " of every " + m_intInterVal + " months effective " +
                                                  m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                            else
                            {
                                // Same two subtype forms as above, with " until <end>" added after
                                // the start date.
                                m_objEndDate = p_objRecurrence.RecurrenceEndDate;
                                if (m_objRecSubType == RecSubType.Daily)
                                {
                                    m_stroutput = "Occurs day " + m_objMonthly.DayOfMonth + " of every " + m_intInterVal + " months effective " +
                                                  m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else if (m_objRecSubType == RecSubType.Weekly)
                                {
                                    m_stroutput = "Occurs the " + m_objMonthly.RepeatforUnit + " of every " + m_intInterVal + " months effective " +
                                                  m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                        }
                        else if (m_strRecurrenceType.ToLower().Equals("yearly"))
                        {
                            m_objYearly = p_objRecurrence.YearlyRecurrence;
                            int m_intInterVal = m_objYearly.Interval;
                            // The yearly Daily subtype prints the month enum and day of month.
                            // Every other subtype prints RepeatforUnit, the weekday enum and the
                            // month. The enums appear through their ToString names, and the yearly
                            // interval is read but not printed.
                            RecSubType m_objRecSubType = m_objYearly.RecSubType; //get yearly repeats sub type
                            if (m_objYearly.NoEndDate)
                            {
                                if (m_objRecSubType == RecSubType.Daily)
                                {
                                    m_stroutput = "Occurs every " + m_objYearly.MonthOfYearEnum + " " + m_objYearly.DayOfMonth + " effective " +
                                                  m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    m_stroutput = "Occurs the " + m_objYearly.RepeatforUnit + " " + m_objYearly.WeekDaysEnum + " of " + m_objYearly.MonthOfYearEnum +
                                                  " effective " + m_objStartDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                            else
                            {
                                // Same two yearly forms as above, with " until <end>" added after
                                // the start date.
                                m_objEndDate = p_objRecurrence.RecurrenceEndDate;
                                if (m_objRecSubType == RecSubType.Daily)
                                {
                                    m_stroutput = "Occurs every " + m_objYearly.MonthOfYearEnum + " " + m_objYearly.DayOfMonth + " effective " +
                                                  m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                                else
                                {
                                    m_stroutput = "Occurs the " + m_objYearly.RepeatforUnit + " " + m_objYearly.WeekDaysEnum + " of " + m_objYearly.MonthOfYearEnum +
                                                  " effective " + m_objStartDate.ToShortDateString() + " until " + m_objEndDate.ToShortDateString() + " from " + m_strStartTime;
                                }
                            }
                        }
                    }
                    // Assigned even when no branch matched, in which case the item's
                    // RecurrenceString becomes null.
                    p_objAppointmentItem.RecurrenceString = m_stroutput;
                }
            }
            catch (System.Exception e)
            {
                // Any exception, including one from reading the recurrence sub-objects, is logged,
                // and the item's RecurrenceString keeps its earlier value.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, e);
            }
            finally
            {
                p_objRecurrence = null;
                m_stroutput = null;
                m_objStartDate = DateTime.MinValue;
                m_objDaily = null;
                m_objWeekly = null;
                m_objMonthly = null;
                m_objYearly = null;
                m_strStartTime = null;
            }
        }
    }
}
