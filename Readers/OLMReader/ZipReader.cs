/*
 * Wraps a single ZipFile instance, forwarding its found-item and progress events to this class's
 * own events and passing each query call through to it. Either ReadZipEML or DeSerialize must run
 * first, because each one creates the ZipFile and wires the handlers that every other instance
 * method uses. Item, list and serialize wrappers catch exceptions and log them through the shared
 * static logger. They then return null, 0 or false. After most calls the wrapper reads the
 * ZipFile's stop flag and raises eStopProcess if it is set. The plain serializable classes that
 * follow hold ZIP header fields, per-thread work ranges, entry data and attachment lists.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
namespace TORTEZA.OLMReader
{
	/// <summary>
	/// Holds at most one ZipFile at a time, and every call after the first ReadZipEML or
	/// DeSerialize runs against it. A later call to either method replaces it with a new instance.
	/// </summary>
	public class ZipReader
	{
		/// <summary>
		/// Shared by all instances and created once in the static constructor, so logging works
		/// before any instance exists.
		/// </summary>
		public static Logger.ExceptionLogger m_objLogFile;
		public string CLASS_NAME;
		/// <summary>
		/// Most public methods set this on entry and reset it to null on exit, and the value is
		/// passed to the logger as the method name. Methods that never assign it pass whatever
		/// value it holds at that moment.
		/// </summary>
		public string METHOD_NAME;
		/// <summary>
		/// The payloads stay typed as object here, and these signatures match the ZipFile delegates
		/// they are forwarded from.
		/// </summary>
		public delegate void MailFoundDel(object p_obj);
        public delegate void FolderFoundDel(object p_obj);
        public delegate void AttachmentFoundDel(object p_obj);
        public delegate void CalendarFoundDel(object p_obj);
        public delegate void ContactFoundDel(object p_obj);
        public delegate void TaskFoundDel(object p_obj);
        public delegate void NoteFoundDel(object p_obj);
        public delegate void UpdatePercentage(int p_iPercentatge);
		public delegate void MailboxFound(object p_objMailbox);
		public delegate void stopProcessDel();
		
		/// <summary>
		/// Raised only from the private forwarders below, which ReadZipEML and DeSerialize
		/// subscribe to the ZipFile's events of the same kind.
		/// </summary>
		public event MailFoundDel eMail;
        public event FolderFoundDel eFolder;
        public event AttachmentFoundDel eAttachment;
        public event CalendarFoundDel eCalendar;
        public event ContactFoundDel eContact;
        public event TaskFoundDel eTask;
        public event NoteFoundDel eNote;

        /// <summary>
        /// Receives the integer that ZipFile passes to its own ePecentage event, without changing
        /// it.
        /// </summary>
        public event UpdatePercentage ePecentage;
		
		public event MailboxFound eGetMailBox;
		/// <summary>
		/// Raised after an operation returns while the ZipFile's m_bStopProcess flag is true.
		/// </summary>
		public event stopProcessDel eStopProcess;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReadZipEML( string p_strFileName,string p_strDestEMLPath, ScanParams p_objScanParams )
		{
			METHOD_NAME = "ReadZipEML";
			// A new ZipFile is built on every call, so no state from an earlier scan, and no
			// earlier subscription, carries over.
			m_objZipFile = new ZipFile(p_strFileName);
			// The caller must set m_objMailBox before calling, because the value is copied onto
			// the ZipFile here, ahead of the scan.
			m_objZipFile.m_objMailbox = m_objMailBox;
			// Removing each handler before adding it means a handler is never subscribed twice. On
			// this fresh instance the removals have no effect.
			m_objZipFile.eMail -= new ZipFile.MailFoundDel(MailFound);
			m_objZipFile.eMail += new ZipFile.MailFoundDel(MailFound);
			m_objZipFile.eFolder -= new ZipFile.FolderFoundDel(FolderFound);
			m_objZipFile.eFolder += new ZipFile.FolderFoundDel(FolderFound);
			m_objZipFile.eAttachment -= new ZipFile.AttachmentFoundDel(AttachmentFound);
			m_objZipFile.eAttachment += new ZipFile.AttachmentFoundDel(AttachmentFound);
			m_objZipFile.eCalendar -= new ZipFile.CalendarFoundDel(CalendarFound);
			m_objZipFile.eCalendar += new ZipFile.CalendarFoundDel(CalendarFound);
			m_objZipFile.eContact -= new ZipFile.ContactFoundDel(ContactFound);
			m_objZipFile.eContact += new ZipFile.ContactFoundDel(ContactFound);
			m_objZipFile.eTask -= new ZipFile.TaskFoundDel(TaskFound);
			m_objZipFile.eTask += new ZipFile.TaskFoundDel(TaskFound);
			m_objZipFile.ePecentage -= new ZipFile.UpdatePercentage(UpdatePercentageMwthod);
			m_objZipFile.ePecentage += new ZipFile.UpdatePercentage(UpdatePercentageMwthod);
			m_objZipFile.eGetMailBox -= new ZipFile.MailboxFound(GetMailBoxMethod);
			m_objZipFile.eGetMailBox += new ZipFile.MailboxFound(GetMailBoxMethod);
			// The save path must be set before scan starts, because scan is the call that reads
			// the archive.
			m_objZipFile.m_sPathToSave = p_strDestEMLPath;
			m_objZipFile.scan( p_objScanParams );
			
			// The stop flag is checked only after scan returns.
			if(m_objZipFile.m_bStopProcess)
			{
				// The flag is cleared before eStopProcess is raised, so the next scan starts
				// unstopped and subscribers already see it as false. The Get wrappers below do not
				// clear it.
				m_objZipFile.m_bStopProcess = false;				
				if(eStopProcess != null)
					eStopProcess();
			}			
			METHOD_NAME = null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// This dereferences m_objZipFile, so it needs a prior ReadZipEML or DeSerialize.
			// Without one it throws NullReferenceException. It clears the flag that the Get
			// wrappers leave set.
			m_objZipFile.m_bStopProcess = false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopProcess()
		{
			// This only sets the flag on the ZipFile. This class reads the flag back after each
			// wrapped call returns and raises eStopProcess then.
			m_objZipFile.m_bStopProcess = true;
		}
				
		/// <summary>
		/// This forwarder and the seven after it share one shape. When nothing is subscribed they
		/// do nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MailFound(object p_obj)
		{
			// Any exception thrown by a subscriber is swallowed without logging, so it never
			// reaches the ZipFile code that raised the event.
			try
			{
				if(eMail != null)
					eMail(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FolderFound(object p_obj)
		{
			try
			{
				if(eFolder != null)
					eFolder(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AttachmentFound(object p_obj)
		{
			try
			{
				if(eAttachment != null)
					eAttachment(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalendarFound(object p_obj)
		{
			try
			{
				if(eCalendar != null)
					eCalendar(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ContactFound(object p_obj)
		{
			try
			{
				if(eContact != null)
					eContact(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TaskFound(object p_obj)
		{
			try
			{
				if(eTask != null)
					eTask(p_obj);
			}
			catch(Exception)
			{}			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdatePercentageMwthod(int p_intPercent)
		{
			try
			{
				if(ePecentage != null)
					ePecentage(p_intPercent);
			}
			catch(Exception)
			{}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetMailBoxMethod(object p_objMailbox)
		{
			try
			{
				if(eGetMailBox != null)
					eGetMailBox(p_objMailbox);
			}
			catch(Exception)
			{}
		}
				
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Mail GetMail(MailID p_objMailID)
		{
			// Returns null if the ZipFile call throws. The error is logged and not rethrown.
			METHOD_NAME = "GetMail";
			Mail l_objMail = null;
			try
			{
				l_objMail = m_objZipFile.GetMail(p_objMailID);
				// The stop flag is not cleared here. Once it is set, eStopProcess fires after this
				// call and after every later wrapped call until Reset or a new ReadZipEML.
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, p_oEx);
			}
			METHOD_NAME = null;
			return l_objMail;
		}
		
		/// <summary>
		/// Same flow as the overload above, with GetParams passed through. METHOD_NAME is not
		/// assigned here, so errors are logged under its current value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Mail GetMail(GetParams p_objGetParams,MailID p_objMailId)
		{
			Mail l_objMail = null;
			try
			{
				l_objMail = m_objZipFile.GetMail(p_objGetParams,p_objMailId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			return l_objMail;
		}			
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetMailList(MailID[] p_objMailId)
		{
			METHOD_NAME = "GetMailList";
			// Stays 0 if GetMailList throws. The ZipFile's own return value is passed through
			// unchanged otherwise.
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetMailList(p_objMailId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_intResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetMailList(GetParams p_objGetParams,MailID[] p_objMailId)
		{
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetMailList(p_objGetParams,p_objMailId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			return p_intResult;
		}
		
		/// <summary>
		/// Returns null when the lookup throws. The caller cannot tell this apart from a null
		/// result returned by ZipFile itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Attachment GetAttachment(AttachmentID p_objAttachmentId)
		{
			METHOD_NAME = "GetAttachment";
			Attachment l_objAttachment = null;
			try
			{
				l_objAttachment = m_objZipFile.GetAttachment(p_objAttachmentId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return l_objAttachment;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objAppointmentId)
		{
			METHOD_NAME = "GetCalendar";
			AppointmentItem l_objAppointment = null;
			try
			{
				l_objAppointment = m_objZipFile.GetCalendar( p_objGetParams, p_objAppointmentId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return l_objAppointment;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContactItem GetContact(ContactID p_objContactId)
		{
			METHOD_NAME = "GetContact";
			ContactItem l_objContact = null;
			try
			{
				// Delegates to GetContactObject on the ZipFile. Returns null on any exception.
				l_objContact = m_objZipFile.GetContactObject( p_objContactId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return l_objContact;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskId)
		{
			METHOD_NAME = "GetTask";
			TaskItem l_objTask = null;
			try
			{
				// Delegates to GetTaskObject with the GetParams passed through. Returns null on
				// any exception.
				l_objTask = m_objZipFile.GetTaskObject( p_objGetParams, p_objTaskId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return l_objTask;
		}
		
		/// <summary>
		/// Passes the whole ID array in one call and returns the ZipFile's uint result. The result
		/// is 0 if that call throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentId)
		{
			METHOD_NAME = "GetAttachmentsFromAttachmentIds";
			uint p_iResult = 0;
			try
			{
				p_iResult = m_objZipFile.GetAttachmentsFromAttachmentIds(p_objAttachmentId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_iResult;
		}
		
		
		/// <summary>
		/// Same wrap-log-and-return-0 flow as GetTaskList and GetContactList.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetCalendarList(GetParams p_objGetParams,AppointmentID[] p_objCalenaderID)
		{
			METHOD_NAME = "GetCalendarList";
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetCalendarList(p_objGetParams, p_objCalenaderID);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_intResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetContactList(ContactID[] p_objContactID)
		{
			METHOD_NAME = "GetContactList";			
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetContactList(p_objContactID);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_intResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetTaskList(GetParams p_objGetParams,TaskID[] p_objTaskId)
		{
			METHOD_NAME = "GetTaskList";
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetTaskList(p_objGetParams, p_objTaskId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_intResult;
		}
		
		/// <summary>
		/// Returns 0 when GetFolderItems throws. The overload below does the same but leaves
		/// METHOD_NAME unassigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  uint GetFolderItems(FolderID p_objFolderIds)
		{
			METHOD_NAME = "GetFolderItems";
			uint p_iResult = 0;
			try
			{
				p_iResult = m_objZipFile.GetFolderItems(p_objFolderIds);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_iResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetFolderItems(GetParams p_objGetParams,FolderID p_objFolderIds)
		{
			uint p_iResult = 0;
			try
			{
				p_iResult = m_objZipFile.GetFolderItems(p_objGetParams,p_objFolderIds);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			return p_iResult;
		}
		
		/// <summary>
		/// The Guid is passed by ref straight through, so any value ZipFile writes to it reaches
		/// the caller. Returns false if serialization throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Serialize(string p_strSerialiseFilePath,ref Guid p_oReaderId)
		{
			METHOD_NAME = "Serialize";
			bool p_bResult = false;
			try
			{
				p_bResult = m_objZipFile.Serialize(p_strSerialiseFilePath,ref p_oReaderId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_bResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DeSerialize(string p_strDeSerialiseFilePath,string p_strDestPath,ref string p_sSrcPath,ref string p_sDestPath,ref Guid p_oReaderId)
		{
			METHOD_NAME = "DeSerialize";
			bool p_bResult = false;
			try
			{
				// A ZipFile is created with a null file name, because the state comes from the
				// serialized file. Handlers are wired as in ReadZipEML, but m_objMailBox is not
				// copied onto this instance.
				m_objZipFile = new ZipFile(null);
				m_objZipFile.eMail -= new ZipFile.MailFoundDel(MailFound);
				m_objZipFile.eMail += new ZipFile.MailFoundDel(MailFound);
				m_objZipFile.eFolder -= new ZipFile.FolderFoundDel(FolderFound);
				m_objZipFile.eFolder += new ZipFile.FolderFoundDel(FolderFound);
				m_objZipFile.eAttachment -= new ZipFile.AttachmentFoundDel(AttachmentFound);
				m_objZipFile.eAttachment += new ZipFile.AttachmentFoundDel(AttachmentFound);
				m_objZipFile.eCalendar -= new ZipFile.CalendarFoundDel(CalendarFound);
				m_objZipFile.eCalendar += new ZipFile.CalendarFoundDel(CalendarFound);
				m_objZipFile.eContact -= new ZipFile.ContactFoundDel(ContactFound);
				m_objZipFile.eContact += new ZipFile.ContactFoundDel(ContactFound);
				m_objZipFile.eTask -= new ZipFile.TaskFoundDel(TaskFound);
				m_objZipFile.eTask += new ZipFile.TaskFoundDel(TaskFound);
				m_objZipFile.ePecentage -= new ZipFile.UpdatePercentage(UpdatePercentageMwthod);
				m_objZipFile.ePecentage += new ZipFile.UpdatePercentage(UpdatePercentageMwthod);
				m_objZipFile.eGetMailBox -= new ZipFile.MailboxFound(GetMailBoxMethod);
				m_objZipFile.eGetMailBox += new ZipFile.MailboxFound(GetMailBoxMethod);
				// Set before DeSerialize runs, from p_strDestPath. It is separate from the ref
				// p_sDestPath, which ZipFile can overwrite.
				m_objZipFile.m_sPathToSave = p_strDestPath;
				// All three ref arguments are handed to ZipFile, so their values after return are
				// whatever it leaves in them. A throw leaves the result false.
				p_bResult = m_objZipFile.DeSerialize(p_strDeSerialiseFilePath,ref p_sSrcPath,ref p_sDestPath,ref p_oReaderId);
				if((m_objZipFile.m_bStopProcess) && (eStopProcess != null))
				{
					eStopProcess();
				}
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			METHOD_NAME = null;
			return p_bResult;
		}
		
		/// <summary>
		/// Unlike the wrappers above, this one and GetAllFolders never check the stop flag or set
		/// METHOD_NAME. A thrown exception yields 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetAllMailBoxes()
		{
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetAllMailBoxes();
			}			
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			return p_intResult;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public uint GetAllFolders(MailboxID p_objMailBoxId)
		{
			uint p_intResult = 0;
			try
			{
				p_intResult = m_objZipFile.GetAllFolders(p_objMailBoxId);
			}
			catch(Exception p_oEx)
			{
				m_objLogFile.LogError(CLASS_NAME,METHOD_NAME,p_oEx);
			}
			return p_intResult;
		}
			
		/// <summary>
		/// Set to an empty string by the constructor. Nothing else in this class reads or writes
		/// it.
		/// </summary>
		public string m_strMailboxID;		
		/// <summary>
		/// Copied onto the ZipFile by ReadZipEML only, so it must be assigned before that call if
		/// ZipFile needs it.
		/// </summary>
		public Mailbox m_objMailBox;
		/// <summary>
		/// Null until ReadZipEML or DeSerialize assigns it.
		/// </summary>
		private ZipFile m_objZipFile;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ZipReader()
		{
			// CLASS_NAME is fixed here and passed as the class name on every logged error.
			CLASS_NAME = "ZipReader Class";
			METHOD_NAME = string.Empty;
			m_strMailboxID = string.Empty;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ZipReader()
		{
			// Runs once before the first use of ZipReader. The string given here is the name the
			// logger is created with.
			m_objLogFile = new Logger.ExceptionLogger("TORTEZA.OLMReader");		
		}
	}

	/// <summary>
	/// The first eleven fields follow the ZIP local file header order, with 16 and 32 bit fields as
	/// signed integers. StartOffset and EndOffset are extra positions that the format itself does
	/// not store.
	/// </summary>
	[Serializable]
	public class ZipLocalHeader
	{
		public Int32 Signature;
		public Int16 Version;
		public Int16 GenPurposeFlag;
		public Int16 CompressionMethod;
		public Int16 LastModFileTime;
		public Int16 LastModFileDate;
		public Int32 Crc;
		public Int32 CompressedSize;
		public Int32 UncompressedSize;
		public Int16 FileNameLength;
		public Int16 ExtraFieldLength;		
		public long StartOffset;
		public long EndOffset;		
	}
	/// <summary>
	/// The fields follow the ZIP central directory header order, from the signature through the
	/// local header offset. FileName holds the decoded name whose byte length is FileNameLength.
	/// </summary>
	[Serializable]
	public class ZipCentralHeader
	{
		public Int32 Signature;
		public Int16 VersionMade;
		public Int16 VersionExtract;
		public Int16 GenPurposeBitFlag;
		public Int16 CompressionMethod;
		public Int16 LastModFileTime;
		public Int16 LastModFileDate;
		public Int32 Crc;
		public Int32 CompressedSize;
		public Int32 UncompressedSize;
		public Int16 FileNameLength;
		public Int16 ExtraFieldLength;
		public Int16 FileCommentLength;
		public Int16 StartDiskNumber;
		public Int16 InternalFileAttribute;
		public Int32 ExternalFileAttribute;
		public Int32 OffSetLocalHeader;
		public string FileName;
	}
	
	/// <summary>
	/// Describes one worker's slice of the input: a start offset and a size, plus the paths and
	/// root folder it uses. f_objFileStream is not set by the constructor and stays null until
	/// assigned elsewhere.
	/// </summary>
	public class ThreadData
	{	
		internal int f_intThreadCnt;
		internal long StartOffset;		
		internal long f_size;
		internal FileStream f_objFileStream;
		internal string f_strOLMFilePath;
		internal string f_strPathToSave;
		internal string f_strRootFolder;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ThreadData(long p_startOffset,long p_intSize,string p_strOLMFilePath,string pathToSave,string rootFolder,int threadCnt)
		{
			StartOffset=p_startOffset;
			f_size=p_intSize;
			f_strOLMFilePath = p_strOLMFilePath;
			f_strPathToSave = pathToSave;
			f_intThreadCnt = threadCnt;
			f_strRootFolder = rootFolder;
		}
	}
	/// <summary>
	/// Pairs an entry's local and central headers with its name and data. FileTooLarge and
	/// FilePosition let an entry be recorded without its bytes in FileData.
	/// </summary>
	[Serializable]
 	public class ZipFileEntry
	{
		public string FileName; //Filename : String
		public float CompressRatio; //CompressRatio : Float
		public byte[] FileData; //FileData : Byte
		public ZipLocalHeader Header;
		public ZipCentralHeader CentralHeader;
		public bool FileTooLarge;
		public long FilePosition;
	}
	
	/// <summary>
	/// The constructor creates all three lists empty. The extension and content ID start as null
	/// until a caller fills them in.
	/// </summary>
	internal class AttachmentObject
	{		
		internal ArrayList f_objFileNames;
		internal ArrayList f_objMailObjects;
		internal ArrayList f_objsEmailPaths;
		internal string f_sFileExtension;
		internal string f_sContentID;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AttachmentObject()
		{
			f_objMailObjects = new System.Collections.ArrayList();
			f_objFileNames = new ArrayList();
			f_objsEmailPaths = new ArrayList();
			f_sFileExtension = null;
			f_sContentID = null;
		}
	}
	/// <summary>
	/// A P/Invoke binding to the Windows shell function SHGetFileInfo, which fills an SHFILEINFO
	/// structure for a path.
	/// </summary>
	internal class Win32 
	{
		[DllImport("shell32.dll")]
		public static extern IntPtr SHGetFileInfo(
			string pszPath,
			uint dwFileAttributes,
			ref SHFILEINFO psfi,
			uint cbSizeFileInfo,
			uint uFlags);
		/// <summary>
		/// SHGFI_ICON asks SHGetFileInfo for an icon handle. It is combined with SHGFI_LARGEICON
		/// (0) or SHGFI_SMALLICON (1) to pick the size.
		/// </summary>
		public const uint SHGFI_ICON = 0x100;
		public const uint SHGFI_LARGEICON = 0x0; // 'Large icon
		public const uint SHGFI_SMALLICON = 0x1; // 'Small icon
	}
}
