/*
 * Answers item requests from the lookup lists held in this reader's fields. Callers pass IDs for
 * mails, attachments, appointments, contacts, tasks or notes, or a folder ID. Each item is rebuilt
 * from its stored entry, handed to the matching event handler, and counted. Folder-keyed lookups
 * go through m_objFolderWiseList, which maps a folder ID to per-kind entry lists whose m_objIdList
 * holds the item IDs each entry carries; attachments come from m_objAttachmentsList. Serialize
 * writes these lists, the scan settings and the mailbox to a file, and DeSerialize reads them back
 * in the same order. Most methods return early when the shared m_bStopProcess flag is set, and
 * exceptions are logged rather than thrown, so callers see failures only as null, false or lower
 * counts.
 */
using System;
using System.Collections.Generic;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using Logger;

namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Main reader class
    /// </summary>
    public partial class ZipFile
    {
        /// <summary>
        /// Callback signatures for reporting found items; each takes the item as a plain Object, so
        /// a subscriber must cast it back to the concrete type it expects.
        /// </summary>
        public delegate void MailFoundDel(Object p_obj);
        public delegate void FolderFoundDel(Object p_obj);
        public delegate void CalendarFoundDel(Object p_obj);
        public delegate void ContactFoundDel(Object p_obj);
        public delegate void TaskFoundDel(Object p_obj);
        public delegate void NoteFoundDel(Object p_obj);
        public delegate void MailboxFound(Object p_objMailbox);

        #region delegate

        /// <summary>
        /// Completion and progress callbacks; UpdatePercentage carries a single int value rather
        /// than an item.
        /// </summary>
        public delegate void FolderItemsCompletion(Object p_oFlderCompletion);
        public delegate void UpdatePercentage(int p_iPercentatge);
        public delegate void AttachmentFoundDel(Object p_obj);
        public delegate void JournalFoundDel(Object p_obj);

        #endregion

        #region Get Mail Methods

        /// <summary>
        /// Builds each requested mail through processMail and raises eMail for it, returning how
        /// many mails were built. NoInlining stops the JIT from inlining this method, so it keeps
        /// its own stack frame; every method below carries the same attribute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            string strMethodName = "GetMailList";
            m_objLogFile.LogDebug("In: GetMailList with GetParams object");
            // Counts only mails that processMail actually built; IDs that yield null or throw are
            // not counted. For three IDs where the second returns null, the result is 2.
            uint uiMailProcessed = 0;
            Mail objMail = null;
            try
            {
                // Checked once up front and again for each ID, so a stop request set while this
                // runs ends the loop before the next ID is processed.
                if (m_bStopProcess)
                {
                    return uiMailProcessed;
                }

                foreach (MailID objMailID in p_objMailId)
                {
                    // The per-ID try keeps one unreadable mail from ending the batch; the error is
                    // logged and the loop moves on to the next ID.
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        objMail = null;
                        objMail=  processMail(p_objGetParams, objMailID);
                        if (objMail != null)
                        {
                            // The event is optional: with no subscriber the mail is still built
                            // and counted but is not delivered anywhere.
                            if (eMail != null)
                            {
                                eMail(objMail);
                            }
                            uiMailProcessed++;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[foreach mail id]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            finally
            {
                objMail=null;
                strMethodName = null;
            }

            return uiMailProcessed;
        }

        /// <summary>
        /// Rebuilds one attachment from its stored entry and returns it, or null when the stop flag
        /// is set, the ID is unknown or an error is logged; GetAttachmentsFromAttachmentIds calls
        /// it once per ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {
            string strMethodName = "GetAttachment";
            Attachment objAttachment = null;
            AttachmentEntry objAttachmentEntry = null;

            try
            {
                if (m_bStopProcess)
                {
                    return null;
                }

                // Attachments are looked up by their string ID alone, with no folder involved; an
                // unknown ID falls through to the null return.
                if (m_objAttachmentsList.ContainsKey(p_objAttachmentId.m_strAttachmentID))
                {
                    objAttachmentEntry = m_objAttachmentsList[p_objAttachmentId.m_strAttachmentID];
                    objAttachment = new Attachment();

                    ReadAttachment(objAttachmentEntry, ref objAttachment, null);

                    // Any failure while expanding an embedded message, including a null Extension,
                    // is swallowed without logging, so the plain attachment is still returned with
                    // its ID set.
                    try
                    {
                        // Extension is lower-cased before comparing, so ".EML" and ".Msg" also
                        // match; such attached messages are expanded by processEmbeddedAttachment
                        // using the entry's stored folder path.
                        if (objAttachment.Extension.ToLower().Equals(".eml") || objAttachment.Extension.ToLower().Equals(".msg"))
                        {
                            processEmbeddedAttachment(ref objAttachment, objAttachmentEntry.m_sFolderPath);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The caller's ID object is stamped on the result so a consumer can match the
                    // returned attachment to its request.
                    objAttachment.Attachment_ID = p_objAttachmentId;
                    
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            finally
            {
                objAttachmentEntry = null;
                strMethodName = null;
            }

            return objAttachment;
        }

        /// <summary>
        /// Batch form of GetAttachment: raises eAttachment for each attachment found and returns
        /// how many were found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentId)
        {
            string strMethodName = "GetAttachmentsFromAttachmentIds";
            uint uiAttachmentsExtracted = 0;
            try
            {
                if (m_bStopProcess)
                {
                    return uiAttachmentsExtracted ;
                }
                // Lookup errors need no per-item try because GetAttachment logs its own, but an
                // exception thrown by an eAttachment subscriber lands in the outer catch, ends the
                // loop and returns the count reached so far.
                foreach (AttachmentID objAttachmentId in p_objAttachmentId)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    // GetAttachment returns null for a missing ID or after a stop request; those
                    // IDs are skipped without being counted.
                    Attachment objAttachment = GetAttachment(objAttachmentId);
                    if (objAttachment != null)
                    {
                        if (eAttachment != null)
                        {
                            eAttachment(objAttachment);
                        }
                        // Counted whether or not a subscriber is attached, the same as in
                        // GetMailList.
                        uiAttachmentsExtracted++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", ex);
            }

            finally
            {
                strMethodName = null;
            }

            return uiAttachmentsExtracted;
        }

        /// <summary>
        /// Finds the file entry holding the appointment's ID in its folder's calendar list,
        /// rebuilds the appointment and applies the caller's calendar filter; GetCalendarList calls
        /// it once per ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objAppointmentId)
        {
            string strMethodName = "GetCalendar";
            AppointmentItem objCalendar = null;
            ZipFileObjectEntry objFileEntry = null;
            Stopwatch objStopWatch = new Stopwatch();
            try
            {
                objStopWatch.Start();

                if (m_bStopProcess)
                {
                    return null;
                }
                
                SysReader2CommanMethods objComman;
                // Entries are matched by the ID's unique string, which must be a key in an entry's
                // m_objIdList; the appointment's folder ID chooses which folder's calendar entries
                // are searched.
                string strMaildFromDB = p_objAppointmentId.GetUniqueID();

                // An appointment whose folder is not a key in m_objFolderWiseList yields null
                // without any scanning.
                if (m_objFolderWiseList.ContainsKey(p_objAppointmentId.m_objFolderID.m_strFolderID))
                {
                    PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objAppointmentId.m_objFolderID.m_strFolderID].m_objListCalendar.GetEnumerator();
                    objenumCompare.Reset();

                    // The stop flag is read again on each step, so a stop request ends the scan
                    // and returns whatever has been built so far.
                    while (objenumCompare.MoveNext() && !m_bStopProcess)
                    {
                        KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                        objFileEntry = objKeyPair.Value;
                        
                        if (objFileEntry.m_objIdList.ContainsKey(strMaildFromDB))
                        {
                            objCalendar = new AppointmentItem();

                            // Without GetParams the appointment is built in Mode.Deepscan;
                            // otherwise the caller's EnumMode decides how it is built.
                            CreateCalendarOnDemand(objFileEntry, p_objAppointmentId, ref objCalendar, p_objGetParams != null ? p_objGetParams.EnumMode : Mode.Deepscan);

                            // Applu Filter on Appointment, Calendar, Event.
                            if (p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsCalFilter)
                            {
                                // applyFilter reports through the ref argument; false means the
                                // appointment fails the caller's filter and null is returned in
                                // its place. The filter runs only when bIsCalFilter is set, so a
                                // filter object without that flag has no effect here.
                                bool boolResult = false;

                                objComman = new SysReader2CommanMethods();
                                objComman.applyFilter(ref boolResult, p_objGetParams, objCalendar, MailItemType.APPOINTMENT);
                                objComman = null;

                                if (!boolResult)
                                {
                                    objCalendar = null;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Mail method]", ex);
            }

            strMethodName = null;
            return objCalendar;
        }

        /// <summary>
        /// Rebuilds one contact from the contact list of its own folder; GetContactList calls it
        /// once per ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactItem GetContactObject(ContactID p_objContactID)
        {
            string strMethodName = "GetContactObject";
            ContactItem objContact = null;
            ZipFileObjectEntry objFileEntry = null;
            string strMaildFromDB = null;
            try
            {

                if (m_bStopProcess)
                {
                    return null;
                }

                // This method takes no GetParams, so contacts are never filtered and no build mode
                // is passed on.
                strMaildFromDB = p_objContactID.GetUniqueID();

                if (m_objFolderWiseList.ContainsKey(p_objContactID.m_objFolderID.m_strFolderID))
                {
                    PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objContactID.m_objFolderID.m_strFolderID].m_objListContact.GetEnumerator();
                    objenumCompare.Reset();
                    while (objenumCompare.MoveNext() && !m_bStopProcess)
                    {
                        KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                        objFileEntry = objKeyPair.Value;
                        
                        // Stops at the first file entry whose ID list holds the contact; later
                        // entries carrying the same ID are not read.
                        if (objFileEntry.m_objIdList.ContainsKey(strMaildFromDB))
                        {
                            objContact = new ContactItem();
                            CreateContactOnDemand(objFileEntry, p_objContactID, ref objContact);
                            objContact.Contact_ID = p_objContactID;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", ex);
            }

            strMethodName = null;
            return objContact;
        }

        /// <summary>
        /// Rebuilds one task from its folder's task list and applies the task filter; GetTaskList
        /// calls it once per ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaskItem GetTaskObject(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            string strMethodName = "GetTaskObject";
            TaskItem objTask = null;
            ZipFileObjectEntry objFileEntry = null;

            try
            {

                if (m_bStopProcess)
                {
                    return null;
                }
                string strMaildFromDB = p_objTaskID.GetUniqueID();

                if (m_objFolderWiseList.ContainsKey(p_objTaskID.m_objFolderID.m_strFolderID))
                {
                    // Tasks are sought only in the task list of the folder named by the task ID; a
                    // folder missing from m_objFolderWiseList gives null.
                    PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objTaskID.m_objFolderID.m_strFolderID].m_objListTask.GetEnumerator();
                    objenumCompare.Reset();

                    while (objenumCompare.MoveNext() && !m_bStopProcess)
                    {
                        KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                        objFileEntry = objKeyPair.Value;

                        if (objFileEntry.m_objIdList.ContainsKey(strMaildFromDB))
                        {
                            objTask = new TaskItem();

                            CreateTaskOnDemand(objFileEntry, p_objTaskID, ref objTask);
                            objTask.Task_ID = p_objTaskID;

                            // Once a match is built the loop always ends. Without an active task
                            // filter the task is returned at once; with one, applyFilter decides
                            // and a rejected task becomes null. For example, a filter that rejects
                            // the first match returns null rather than searching further entries.
                            if (p_objGetParams == null || p_objGetParams.ObjectFilter == null || !p_objGetParams.ObjectFilter.bIsTaskFilter)
                            {
                                break;
                            }

                            bool boolResult = false;

                            SysReader2CommanMethods objComman = new SysReader2CommanMethods();
                            objComman.applyFilter(ref boolResult, p_objGetParams, objTask, MailItemType.TASK);
                            objComman = null;

                            if (boolResult)
                            {
                                break;
                            }
                            objTask = null;

                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }

            strMethodName = null;
            return objTask;
        }

        #endregion //Get Mail Methods


        /// <summary>
        /// Loads all notes
        /// </summary>
        /// <param name="p_objGetParams"></param>
        /// <param name="p_objNoteID"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint getNoteList(GetParams p_objGetParams, NoteID[] p_objNoteID)
        {
            // Fetches each note by ID through getNote and raises eNote for the ones found,
            // returning how many were delivered.
            string strMethodName = "getNoteList";
            uint uiNotesProcessed = 0;
            NoteItem objNoteItem = null;
            try
            {
                // getNote checks the stop flag itself and returns null once it is set, so this
                // loop still runs to the end but delivers nothing further.
                foreach (NoteID objNodeID in p_objNoteID)
                {
                    objNoteItem = getNote(p_objGetParams, objNodeID);
                    // A note counts only when it is found and an eNote subscriber receives it, so
                    // with no subscriber the result is 0.
                    if (eNote != null && objNoteItem != null)
                    {
                        eNote(objNoteItem);
                        uiNotesProcessed++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                objNoteItem = null;
            }
            return uiNotesProcessed;
        }

        /// <summary>
        /// Rebuilds one note from its folder's note list; GetParams is accepted, but no filter or
        /// build mode is applied to notes here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NoteItem getNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            string strMethodName = "getNote";
            NoteItem objNote = null;
            ZipFileObjectEntry objFileEntry = null;
            try
            {

                if (m_bStopProcess)
                {
                    return null;
                }
                // Matches on the note's unique ID inside the note list of the note's own folder; a
                // missing folder or ID gives null.
                string strMaildFromDB = p_objNoteID.GetUniqueID();

                if (m_objFolderWiseList.ContainsKey(p_objNoteID.m_objFolderID.m_strFolderID))
                {
                    PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objNoteID.m_objFolderID.m_strFolderID].m_objListNote.GetEnumerator();
                    objenumCompare.Reset();
                    while (objenumCompare.MoveNext() && !m_bStopProcess)
                    {
                        KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                        objFileEntry = objKeyPair.Value;
                        if (objFileEntry.m_objIdList.ContainsKey(strMaildFromDB))
                        {
                            objNote = new NoteItem();
                            // Note_ID is assigned after createNoteOnDemand, so the returned note
                            // carries the caller's ID object.
                            createNoteOnDemand(objFileEntry, p_objNoteID, ref objNote);
                            objNote.Note_ID = p_objNoteID;
                            break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            return objNote;
        }

        /// <summary>
        /// Fetches each appointment through GetCalendar and raises eCalendar for the ones that
        /// exist and pass the filter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalenaderID)
        {
            string strMethodName = "GetContactList";
            uint uiCalenderProcessed = 0;
            AppointmentItem objCalenderItem = null;
            try
            {

                
                // GetCalendar applies the calendar filter from GetParams, so filtered-out and
                // missing appointments both come back null and are neither raised nor counted.
                foreach (AppointmentID objContactID in p_objCalenaderID)
                {
                    objCalenderItem = GetCalendar(p_objGetParams, objContactID);
                    // As with notes, the count rises only when an eCalendar subscriber exists.
                    if (eCalendar != null && objCalenderItem != null)
                    {
                        eCalendar(objCalenderItem);
                        uiCalenderProcessed++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            finally
            {
                objCalenderItem = null;
            }
            return uiCalenderProcessed;
        }

        /// <summary>
        /// Fetches each contact through GetContactObject and raises eContact for the ones found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetContactList(ContactID[] p_objContactID)
        {
            string strMethodName = "GetContactList";
            uint uiContactProcessed = 0;
            ContactItem objContactItem = null;
            try
            {
                // No GetParams is taken, so contacts fetched here are never filtered; only
                // contacts delivered to an eContact subscriber are counted.
                foreach (ContactID objContactID in p_objContactID)
                {
                    objContactItem = GetContactObject(objContactID);
                    if (eContact != null && objContactItem != null)
                    {
                        eContact(objContactItem);
                        uiContactProcessed++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            finally
            {
                objContactItem = null;
            }
            return uiContactProcessed;
        }

        /// <summary>
        /// Fetches each task through GetTaskObject and raises eTask for the ones found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskId)
        {
            string strMethodName = "GetTaskList";
            uint uiTaskProcessed = 0;
            TaskItem objTaskItem = null;
            try
            {
                // GetTaskObject applies the task filter, so rejected tasks come back null and are
                // skipped; as with the other list methods, the count needs an eTask subscriber.
                foreach (TaskID objTaskID in p_objTaskId)
                {
                    objTaskItem = GetTaskObject(p_objGetParams, objTaskID);
                    if (eTask != null && objTaskItem != null)
                    {
                        eTask(objTaskItem);
                        uiTaskProcessed++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main method]", ex);
            }
            finally
            {
                objTaskItem = null;
            }
            return uiTaskProcessed;
        }

        #region Serialize

        /// <summary>
        /// Writes the reader's lookup state to a file so DeSerialize can restore it; returns true
        /// only when all eight values were written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Serialize(string p_strSerialiseFilePath, ref Guid p_oReaderId)
        {
            string strMethodName = "Serialize";

            Stream objStream = null;
            BinaryFormatter objBinaryFormatter = null;
            string strFilePath = null;
            try
            {
                if (m_bStopProcess)
                {
                    return false;
                }

                objBinaryFormatter = new BinaryFormatter();

                // add source path
                strFilePath = m_sPathToSave;
                // Returns false without creating a file when no save path is set, although the
                // file itself goes to the path passed in, not to m_sPathToSave.
                if (String.IsNullOrEmpty(strFilePath))
                {
                    return false;
                }

                strFilePath = p_strSerialiseFilePath;
                // FileMode.Create replaces any existing file at that path.
                objStream = File.Open(strFilePath, FileMode.Create);

                // The eight values are written in a fixed order: reader ID, FileName, save path,
                // folder list, attachment list, folder-wise list, scan object, mailbox.
                // DeSerialize reads them back in that order, so adding, removing or reordering a
                // write here without the same change there breaks restoring.
                objBinaryFormatter.Serialize(objStream, p_oReaderId);
                objBinaryFormatter.Serialize(objStream, FileName);
                objBinaryFormatter.Serialize(objStream, m_sPathToSave);
                objBinaryFormatter.Serialize(objStream, m_objFolderList);
                objBinaryFormatter.Serialize(objStream, m_objAttachmentsList);
                objBinaryFormatter.Serialize(objStream, m_objFolderWiseList);
                objBinaryFormatter.Serialize(objStream, m_objScanObject);
                objBinaryFormatter.Serialize(objStream, m_objMailbox);
                return true;
            }
            catch (Exception ex)
            {
                // A failure after File.Open leaves a partly written file behind; the finally block
                // still closes the stream.
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                return false;
            }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }
                objStream = null;
                objBinaryFormatter = null;
                strFilePath = null;
                strMethodName = null;
            }
        }

        #endregion

        #region GetFolderItems

        /// <summary>
        /// Raises events for every item in one folder, kind by kind, and returns the total number
        /// raised; both GetFolderItems overloads funnel into it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private uint ProcessFolderItem(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            String strMethodName = "GetFolderItems";

            Mail objMail = null;
            uint uiMailFolderProcessed = 0;

            AppointmentItem objCalendar = null;
            ContactItem objContact = null;
            TaskItem objTask = null;
            NoteItem objNote = null;
            ZipFileObjectEntry objFileEntry = null;
            try
            {
                // A folder ID absent from m_objFolderWiseList returns 0 without raising anything.
                // Otherwise the sections run in a fixed order (mail, contacts, appointments,
                // tasks, notes), each only when its scan-object flag is set and its list is
                // non-empty, and all add to one running count.
                if (m_objFolderWiseList.ContainsKey(p_objFolderIds.m_strFolderID))
                {
                    //Mail
                    if (m_objScanObject.m_bMail && m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objMailList.Count > 0)
                    {
                        // Mail differs from the other kinds: each file entry is one mail, read in
                        // full by ReadMail2.
                        PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objMailList.GetEnumerator();
                        objenumCompare.Reset();

                        // This section has no per-entry try, so an exception from ReadMail2 or
                        // from an eMail subscriber goes to the outer catch and skips the remaining
                        // mails and every later section.
                        while (objenumCompare.MoveNext() && !m_bStopProcess)
                        {
                            objFileEntry = ((KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current).Value;
                            objMail = null;
                            objMail = ReadMail2(objFileEntry, p_objGetParams);
                            if (objMail != null)
                            {
                                // m_objId must hold a MailID here, or the cast throws and the
                                // outer catch ends the folder.
                                objMail.m_objMailID = (MailID)objFileEntry.m_objId;
                            }
                            objFileEntry = null;

                            if (objMail != null)
                            {
                                if (eMail != null)
                                {
                                    eMail(objMail);
                                }
                                uiMailFolderProcessed++;
                            }
                        }
                    }

                    //Contact
                    if (m_objScanObject.m_bContact && m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListContact.Count > 0)
                    {
                        PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListContact.GetEnumerator();
                        objenumCompare.Reset();
                        // The stop flag is checked only between file entries, so every ID of the
                        // current entry is still processed after a stop request; the sections
                        // below behave the same way.
                        while (objenumCompare.MoveNext() && !m_bStopProcess)
                        {
                            objFileEntry = ((KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current).Value;
                            // A contact file entry can carry several IDs; each key of m_objIdList
                            // is parsed back into a ContactID and built separately, so one entry
                            // holding three IDs raises three contacts.
                            foreach (string strConatctId in objFileEntry.m_objIdList.Keys)
                            {
                                try
                                {
                                    ContactID objContactId = ContactID.GetContactIDObject(strConatctId);
                                    objContact = new ContactItem();
                                    CreateContactOnDemand(objFileEntry, objContactId, ref objContact);
                                    objContact.Contact_ID = objContactId;
                                    // The count rises before the event fires, so a contact whose
                                    // subscriber throws is still counted; the per-ID try logs the
                                    // error and continues with the next ID.
                                    uiMailFolderProcessed++;
                                    if (eContact != null)
                                    {
                                        eContact(objContact);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[foreach contact id]", ex);
                                }
                            }
                        }
                    }

                    //Appointment
                    if (m_objScanObject.m_bCalendar && m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListCalendar.Count > 0)
                    {
                        PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListCalendar.GetEnumerator();
                        objenumCompare.Reset();
                        while (objenumCompare.MoveNext() && !m_bStopProcess)
                        {
                            KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                            objFileEntry = objKeyPair.Value;
                            foreach (string strConatctId in objFileEntry.m_objIdList.Keys)
                            {
                                try
                                {
                                    // The ID string is turned back into an AppointmentID, and that
                                    // rebuilt object is what gets stamped on the item.
                                    AppointmentID objAppointmentID = AppointmentID.GetAppointmentIDObject(strConatctId);
                                    objCalendar = new AppointmentItem();
                                    // Null GetParams, as passed by the single-argument
                                    // GetFolderItems, builds in Mode.Deepscan and skips the filter
                                    // below.
                                    CreateCalendarOnDemand(objFileEntry, objAppointmentID, ref objCalendar, p_objGetParams != null ? p_objGetParams.EnumMode : Mode.Deepscan);
                                    objCalendar.Appointment_ID = objAppointmentID;

                                    try
                                    {
                                        // With a calendar filter active, only appointments that
                                        // applyFilter passes are counted and raised; without one,
                                        // every built appointment is.
                                        if (p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsCalFilter)
                                        {
                                            bool boolResult = false;

                                            SysReader2CommanMethods objComman = new SysReader2CommanMethods();
                                            objComman.applyFilter(ref boolResult, p_objGetParams, objCalendar, MailItemType.APPOINTMENT);
                                            objComman = null;

                                            if (boolResult)
                                            {
                                                uiMailFolderProcessed++;
                                                if (eCalendar != null)
                                                {
                                                    eCalendar(objCalendar);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            uiMailFolderProcessed++;
                                            if (eCalendar != null)
                                            {
                                                eCalendar(objCalendar);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For each Appointment id]", ex);
                                }
                            }
                        }
                    }

                    //TaskItem
                    if (m_objScanObject.m_bTask && m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListTask.Count > 0)
                    {
                        PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListTask.GetEnumerator();
                        objenumCompare.Reset();
                        while (objenumCompare.MoveNext() && !m_bStopProcess)
                        {
                            KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                            objFileEntry = objKeyPair.Value;
                            foreach (string strConatctId in objFileEntry.m_objIdList.Keys)
                            {
                                try
                                {
                                    TaskID objTaskID = TaskID.GetTaskIDObject(strConatctId);
                                    objTask = new TaskItem();

                                    CreateTaskOnDemand(objFileEntry, objTaskID, ref objTask);
                                    objTask.Task_ID = objTaskID;

                                    try
                                    {
                                        // Task filtering mirrors the calendar branch, but here the
                                        // event fires before the count rises, so a task whose
                                        // eTask subscriber throws is not counted.
                                        if (p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsTaskFilter)
                                        {
                                            bool boolResult = false;

                                            SysReader2CommanMethods objComman = new SysReader2CommanMethods();
                                            objComman.applyFilter(ref boolResult, p_objGetParams, objTask, MailItemType.TASK);
                                            objComman = null;

                                            if (boolResult)
                                            {
                                                if (eTask != null)
                                                {
                                                    eTask(objTask);
                                                }
                                                uiMailFolderProcessed++;
                                            }
                                        }
                                        else
                                        {
                                            if (eTask != null)
                                            {
                                                eTask(objTask);
                                            }
                                            uiMailFolderProcessed++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[foreach task id]", ex);
                                }
                            }
                        }
                    }

                    //Note
                    if (m_objScanObject.m_bTask && m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListNote.Count > 0)
                    {
                        PrinoVexDictEnum<string, ZipFileObjectEntry> objenumCompare = m_objFolderWiseList[p_objFolderIds.m_strFolderID].m_objListNote.GetEnumerator();
                        objenumCompare.Reset();
                        while (objenumCompare.MoveNext() && !m_bStopProcess)
                        {
                            KeyValuePair<string, ZipFileObjectEntry> objKeyPair = (KeyValuePair<string, ZipFileObjectEntry>)objenumCompare.Current;
                            objFileEntry = objKeyPair.Value;
                            // Notes are counted only when an eNote subscriber receives them,
                            // unlike contacts, which are counted regardless.
                            foreach (string strTaskId in objFileEntry.m_objIdList.Keys)
                            {
                                try
                                {
                                    NoteID objNoteID = NoteID.GetNoteIDObject(strTaskId);
                                    objNote = new NoteItem();
                                    createNoteOnDemand(objFileEntry, objNoteID, ref objNote);
                                    objNote.Note_ID = objNoteID;

                                    if (eNote != null && objNote != null)
                                    {
                                        eNote(objNote);
                                        uiMailFolderProcessed++;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[foreach task id]", ex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping a section ends the folder, and the count of items already
                // raised is still returned.
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[main method]", ex);
            }
            finally
            {
                objMail = null;
                objFileEntry = null;
                objContact = null;
                objTask = null;
                objNote = null;
                strMethodName = null;
            }
            return uiMailFolderProcessed;
        }

        /// <summary>
        /// Folder walk without GetParams, so items are built with no filters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetFolderItems(FolderID p_objFolderIds)
        {
            uint uiMailFolderProcessed = 0;

            // Null GetParams makes ProcessFolderItem build appointments in Mode.Deepscan.
            uiMailFolderProcessed = ProcessFolderItem(null, p_objFolderIds);

            return uiMailFolderProcessed;
        }

        /// <summary>
        /// Folder walk that passes the caller's GetParams through for filters and EnumMode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            string strMethodName = "GetFolderItems";

            uint uiMailFolderProcessed = 0;

            try
            {
                // ProcessFolderItem logs its own errors and returns a partial count rather than
                // throwing.
                uiMailFolderProcessed = ProcessFolderItem(p_objGetParams, p_objFolderIds);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[main method]", ex);
            }
            finally
            {
                strMethodName = null;
            }

            return uiMailFolderProcessed;
        }

        #endregion

        #region DeSerialize

        /// <summary>
        /// Restores the state written by Serialize and reports the stored reader ID, the source
        /// path and the destination path in effect through ref arguments; returns false if the stop
        /// flag is set, the file is missing or any read fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DeSerialize(string p_strDeSerialiseFilePath, ref string p_sSrcPath, ref string p_sDestPath,ref Guid p_oReaderId)
        {
            string strMethodName = "DeSerialize";

            FileStream objStream = null;
            BinaryFormatter objBinaryFormatter = null;
            string strSerialFilePath = null;
            string strDestinagionPath = null;
            try
            {
                if (m_bStopProcess)
                {
                    return false;
                }

                // Every value Serialize writes, and the types of its fields, must appear in the
                // binder's list below; a new field type added to the saved state has to be listed
                // there too, or restoring fails and false is returned.
                objBinaryFormatter = new BinaryFormatter();
                // Only the types Serialize saves: the Guid, the folder, attachment and item lists, the scan object
                // and the Mailbox, with the types of their fields.
                objBinaryFormatter.Binder = new CommonUtility.TypeListBinder(typeof(Guid), typeof(LeafNodeDictionary<string, Folder>),
                    typeof(Dictionary<string, Folder>), typeof(KeyValuePair<string, Folder>), typeof(KeyValuePair<string, Folder>[]), typeof(Folder), typeof(FolderID),
                    typeof(FolderType), typeof(LeafNodeDictionary<string, AttachmentEntry>), typeof(Dictionary<string, AttachmentEntry>),
                    typeof(KeyValuePair<string, AttachmentEntry>), typeof(KeyValuePair<string, AttachmentEntry>[]), typeof(AttachmentEntry), typeof(AttachmentID),
                    typeof(IPMClassType), typeof(LeafNodeDictionary<string, ObjectList>), typeof(Dictionary<string, ObjectList>),
                    typeof(KeyValuePair<string, ObjectList>), typeof(KeyValuePair<string, ObjectList>[]), typeof(ObjectList),
                    typeof(LeafNodeDictionary<string, ZipFileObjectEntry>), typeof(Dictionary<string, ZipFileObjectEntry>),
                    typeof(KeyValuePair<string, ZipFileObjectEntry>), typeof(KeyValuePair<string, ZipFileObjectEntry>[]), typeof(ZipFileObjectEntry),
                    typeof(ZipEntryOffset), typeof(MailID), typeof(System.Collections.Hashtable), typeof(System.Collections.IComparer),
                    typeof(System.Collections.IHashCodeProvider), EqualityComparer<string>.Default.GetType(), typeof(scanObject), typeof(Mailbox), typeof(MailboxID));

                strSerialFilePath = p_strDeSerialiseFilePath;
                // A missing file returns false before any field is touched, so the current state
                // stays as it was.
                if (!File.Exists(strSerialFilePath))
                {
                    return false;
                }

                // The lists are cleared before reading. If a later read fails, these fields stay
                // null or only partly restored and later lookups just log errors. m_objMailbox is
                // not cleared and keeps its old value until its own read succeeds.
                m_objFolderList = null;
                m_objAttachmentsList = null;
                m_objFolderWiseList = null;
                m_objScanObject = null;

                objStream = File.Open(strSerialFilePath, FileMode.Open);

                // Reads must follow Serialize's write order exactly; a value of the wrong type
                // makes its cast throw, and the error is logged and false is returned.
                p_oReaderId = (Guid)objBinaryFormatter.Deserialize(objStream);
                FileName = (String)objBinaryFormatter.Deserialize(objStream);
                // The stored FileName becomes the reported source path, while the stored save path
                // is held aside until the check below.
                p_sSrcPath=FileName;
                strDestinagionPath = (String)objBinaryFormatter.Deserialize(objStream);
                m_objFolderList = (LeafNodeDictionary<string, Folder>)objBinaryFormatter.Deserialize(objStream);
                m_objAttachmentsList = (LeafNodeDictionary<string, AttachmentEntry>)objBinaryFormatter.Deserialize(objStream);
                m_objFolderWiseList = (LeafNodeDictionary<string, ObjectList>)objBinaryFormatter.Deserialize(objStream);
                m_objScanObject = (scanObject)objBinaryFormatter.Deserialize(objStream);
                
                // The mailbox is read last, so it is replaced only when every earlier read
                // succeeded.
                m_objMailbox = (Mailbox)objBinaryFormatter.Deserialize(objStream);

                // A save path already set on this reader wins over the stored one, which fills in
                // only when m_sPathToSave is null or empty. For example, with m_sPathToSave empty
                // and the file holding path D, both the field and p_sDestPath become D.
                if (String.IsNullOrEmpty(m_sPathToSave))
                {
                    m_sPathToSave = strDestinagionPath;
                }
                // p_sDestPath reports the path this reader will actually use, which may differ
                // from the one stored in the file.
                p_sDestPath = m_sPathToSave;
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                return false;
            }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }

                objStream = null;
                objBinaryFormatter = null;
                strSerialFilePath = null;
                strDestinagionPath = null;
            }
        }

        #endregion //DeSerialize

        #region MailBox

        /// <summary>
        /// Raises eGetMailBox for the single mailbox held in m_objMailbox and returns the count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetAllMailBoxes()
        {
            string strMethodName = "GetAllMailBoxes";
            uint uiMailboxCount = 0;
            try
            {
	            // The count is raised before the event fires, so the method always returns 1, even
	            // when m_objMailbox is null or the subscriber throws.
	            uiMailboxCount++;
	            if (eGetMailBox != null)
	            {
	                eGetMailBox(m_objMailbox);
	            }
	        }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            strMethodName = null;
            return uiMailboxCount;
        }

        #region GetAllFolders

        /// <summary>
        /// Raises eFolder for each folder belonging to the given mailbox and returns how many
        /// matched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            string strMethodName = "GetAllFolders";
            uint uiFolderCount = 0;

            try
            {
                // Scans every folder in m_objFolderList without checking the stop flag, keeping
                // those whose mailbox ID string equals the requested one.
                PrinoVexDictEnum<string, Folder> objenumCompare = m_objFolderList.GetEnumerator();
                objenumCompare.Reset();

                while (objenumCompare.MoveNext())
                {
                    KeyValuePair<string, Folder> objKeyValuePair = (KeyValuePair<string, Folder>)objenumCompare.Current;
                    Folder objFolder = objKeyValuePair.Value;
                    // The comparison is ordinal and case-sensitive. A folder with a null mailbox
                    // ID string throws, which ends the scan and returns the count reached so far.
                    if (objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID))
                    {
                        uiFolderCount++;
                        if (eFolder != null)
                        {
                            eFolder(objFolder);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            strMethodName = null;
            return uiFolderCount;
        }

        #endregion //GetAllFolders  

        #endregion //MailBox
    }
}
