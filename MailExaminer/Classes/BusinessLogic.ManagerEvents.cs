/*
 * Sets up the business-logic object and relays events from its MailExaminerManager, which the
 * constructor creates and subscribes to. Each file that the manager's storage reader reports
 * becomes a row in the E01 single-file details table, with its path segments joined by semicolons
 * and its size given in megabytes. Other helpers strip a fixed set of attachment columns from a
 * table, flatten a comma-separated file into one string array, and write an upload request
 * contract as an XML file in a folder beside the executable.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using TORTEZA.FileSystemItems;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using CpuUsageCs;
using MailXaminerContracts;
using MailXaminerUploaderClient;
namespace MailExaminer.Classes
{
	public partial class BusinessLogic
	{
		/// <summary>
		/// Mutates the caller's table in place. DataTable.Columns.Remove(string) throws
		/// ArgumentException when a name is absent, so the first missing column stops the sequence:
		/// columns listed before it stay removed, later ones stay in the table, and the exception
		/// is only logged.
		/// </summary>
		internal void RemoveUnwantedColumnsFromDataTable(ref DataTable p_dataTable)
		{
			try
			{
				if (p_dataTable != null && p_dataTable.Columns.Count > 0)
				{
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.SELECT);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_ICON);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_NAME);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.MAIL_SUBJECT);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.SOURCE_FILE_NAME);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_SIZE);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.REVIEW_STATUS);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.COMMENTS);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.IMPORTANCE);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.COMPLETE_MAIl_ID);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.EXTENSION);
					// This one name comes from the mail column set rather than the attachment set,
					// and it is removed like the others.
					p_dataTable.Columns.Remove(Mail_DataStore.MailsDTCols.READER_ID);
					p_dataTable.Columns.Remove(Mail_DataStore.AttachmentsDTCols.EMBEDED_ATTACHMENT);
				}
				else
				{
					this.m_objLogFile.LogError(this.CLASS_NAME, "RemoveUnwantedColumnsFromDataTable", "dataTable is either null or there are no columns");
				}
			}
			catch (Exception ex)
			{
				this.m_objLogFile.LogError(this.CLASS_NAME, "RemoveUnwantedColumnsFromDataTable", ex);
			}
		}
		/// <summary>
		/// Returns every non-empty comma-separated field of every line, flattened in file order;
		/// lines "a,,b" and "c" give ["a","b","c"]. No quoting is handled, so a quoted comma still
		/// splits. Returns null when the file does not exist or the outer block throws.
		/// </summary>
		internal string[] ReadCSVFile(string p_strFilePath)
		{
			string[] result = null;
			List<string> list = null;
			List<string> list2 = null;
			StreamReader streamReader = null;
			string[] result2;
			try
			{
				if (File.Exists(p_strFilePath))
				{
					streamReader = new StreamReader(File.OpenRead(p_strFilePath));
					list2 = new List<string>();
					while (!streamReader.EndOfStream)
					{
						// A failure on one line is logged and the loop moves on, so a single bad
						// line does not discard the fields gathered so far.
						try
						{
							string text = streamReader.ReadLine();
							list = text.Split(new char[]
							{
								','
							}, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
							list2.AddRange(list);
						}
						catch (Exception ex)
						{
							this.m_objLogFile.LogError(this.CLASS_NAME, "ReadCSVFile[while loop]", ex);
						}
					}
					result = list2.ToArray();
					result2 = result;
					// Returning from inside the try still runs the finally block, so the reader
					// and its underlying file stream are closed on this path too.
					return result2;
				}
			}
			catch (Exception ex2)
			{
				this.m_objLogFile.LogError(this.CLASS_NAME, "ReadCSVFile", ex2);
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
			result2 = result;
			return result2;
		}
		/// <summary>
		/// Does nothing when ISConnected() is false on entry. Otherwise it fills a scan-submission
		/// contract with the MD5, the current case ID, and the reader folder
		/// p_AppDestPath\p_ReaderGuid, then serializes it to a new XML file in the hot-uploader
		/// folder.
		/// </summary>
		internal void CreateContractXml_Upload(string p_ReaderMd5, string p_ReaderGuid, string p_AppDestPath)
		{
			string text = string.Empty;
			UploaderClientHelper uploaderClientHelper = null;
			RequestToSubmitScannedFileDataContract requestToSubmitScannedFileDataContract = null;
			try
			{
				if (!this.ISConnected())
				{
					return;
				}
				uploaderClientHelper = new UploaderClientHelper();
				requestToSubmitScannedFileDataContract = new RequestToSubmitScannedFileDataContract();
				text = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				requestToSubmitScannedFileDataContract.MD5HashOfFile = p_ReaderMd5;
				requestToSubmitScannedFileDataContract.CaseID = MessageClass.i_CurrentCaseID;
				requestToSubmitScannedFileDataContract.ReaderDirectoryAbsolutePath = Path.Combine(p_AppDestPath, p_ReaderGuid);
				requestToSubmitScannedFileDataContract.ReaderID = p_ReaderGuid;
				if (this.ISConnected())
				{
					// The hot-uploader folder sits beside the running assembly and is created on
					// demand; the path is also stored in the shared MessageClass field for other
					// code to read.
					MessageClass.str_HotUploaderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.str_HotUploaderName;
					if (!Directory.Exists(MessageClass.str_HotUploaderPath))
					{
						Directory.CreateDirectory(MessageClass.str_HotUploaderPath);
					}
					text = Path.Combine(MessageClass.str_HotUploaderPath, MessageClass.XMLElementNames.XMLFileName + ".xml");
					// Finds an unused name by appending a counter: if name.xml and name1.xml both
					// exist, the loop tries name1 and then name2 and stops at name2.xml, so
					// earlier request files are never overwritten.
					int num = 1;
					while (File.Exists(text))
					{
						text = Path.Combine(MessageClass.str_HotUploaderPath, MessageClass.XMLElementNames.XMLFileName + num++ + ".xml");
					}
				}
				if (!string.IsNullOrEmpty(text))
				{
					uploaderClientHelper.SerializeRequestDataContractToXML(text, requestToSubmitScannedFileDataContract);
				}
			}
			catch (Exception ex)
			{
				this.m_objLogFile.LogError(this.CLASS_NAME, "CreateContractXml_Upload", ex);
			}
		}
		/// <summary>
		/// Field-like events are null until something subscribes, so code that raises them must
		/// check for null first, as the percentage relay below does.
		/// </summary>
		internal event BusinessLogic.ProcessKeyWordSearchResultsDelegate ProcessKeyWordSearchResultsEvent;
		internal event BusinessLogic.EnableOrDisableKeywordTreeviewDelegate EnableOrDisableKeywordTreeviewEvent;
		internal event BusinessLogic.ShowProgressWhileInsertingKeywordsDelegate ShowProgressWhileInsertingKeywordsEvent;
		/// <summary>
		/// Returns and stores the same DataTable instance, not a copy, so changes made through the
		/// property are visible to every holder of the table.
		/// </summary>
		internal DataTable ReviewMailDT
		{
			get
			{
				return this.m_dtReviewedMail;
			}
			set
			{
				this.m_dtReviewedMail = value;
			}
		}
		internal DataTable ReviewAttachDT
		{
			get
			{
				return this.m_dtReviewedAttach;
			}
			set
			{
				this.m_dtReviewedAttach = value;
			}
		}
		internal event BusinessLogic.FoundMailBoxAfterDeserialize MailboxFoundAfterDeserialize;
		internal event BusinessLogic.FoundFolder FolderFound;
		internal event BusinessLogic.SearchFolderFound eSearchFolderFound;
		internal event BusinessLogic.UpdateTreeNode UpdateNode;
		internal event BusinessLogic.UpdateTreeNodeCount eUpdateNodeCount;
		internal event BusinessLogic.ExportComplete eExportComplete;
		internal event BusinessLogic.ExportStatus eExportStatus;
		internal event BusinessLogic.FolderItemsCompletedDelegate eFolderItemsCompleted;
		internal event BusinessLogic.ExportDriveFullInfo eDriveFullInfo;
		internal event BusinessLogic.OnKeywordSearchComplete eKeywordCompletion;
		internal event BusinessLogic.dEnableLoadingToolStrip EnableLoadingToolStrip;
		internal event BusinessLogic.dDisableLoadingToolStrip DisableLoadingToolStrip;
		internal event BusinessLogic.InitialiseSearchUserControlAfterDeserialization eInitialiseSearchUserControlAfterDeserialization;
		internal event BusinessLogic.oneSourceFileDeserialized SingleFileDeserialized;
		internal event BusinessLogic.CheckLoadingEnabled eCheckLoading;
		internal event BusinessLogic.GetImageDelegate GetImageEvent;
		public event BusinessLogic.GetTreeNodeDelegate GetAttachmentTreeNodeEvent;
		internal event BusinessLogic.UpdateEvidenceNodeCountDelegate UpdateEvidenceNodeCountEvent;
		internal event BusinessLogic.EntryAddedToEvidenceListDelegate EntryAddedToEvidenceListEvent;
		internal event BusinessLogic.AllEntriesAddedToEvidenceListDelegate AllEntriesAddedToEvidenceListEvent;
		internal event BusinessLogic.FileFoundDelegate FileFoundEvent;
		internal event BusinessLogic.UpdatePercentage_IStorageReader eUpdatePercentage_IStorageReader;
		internal event BusinessLogic.SingleE01FileScannedCompleted SingleE01FileScannedCompletedEvent;
		internal event BusinessLogic.GetSearchCellValue eGetSearchCellValue;
		internal event BusinessLogic.RefreshEvidenceCount eRefreshEvidenceCount;
		internal event BusinessLogic.EnableDisableAddKeyword eEnblDsblAddKeyword;
		/// <summary>
		/// The collections, locks and reset events are created before the try block, so they exist
		/// even if a later step, such as creating the manager, throws and is only logged.
		/// </summary>
		public BusinessLogic()
		{
            this.m_dictReaderToTabMap = new Dictionary<string, string>();
            this.m_strExportExcelPreviewPath = "";
            this.Attachments = "Attachments";
            this.FileNameNode = "FileNameNode";
            this.CaseNode = "CaseNode";
            this.hshFolderCounter = new Hashtable();
            this.objHashLock = new object();
            this.m_objPathAttachListLock = new object();
            this.m_InsertKeywordsResetEvent = new ManualResetEvent(false);
            this.m_EvidenceCountUpdation = new ManualResetEvent(false);
            this.m_KeywordResetEvent = new ManualResetEvent(false);
            this.m_hshEnqueueThreadsRunning = new Dictionary<string, Thread>();
            this.m_ParentCategoryAndItsSubCategories = new Dictionary<string, List<string>>();
            this.objLock = new object();
            this.oLock = new object();
            try
            {
                // ToShortDateString follows the current culture and may contain slashes, which are
                // path separators, so they are turned into dashes to make the value usable as a
                // folder name.
                this.m_TodaysDateFolderName = DateTime.Now.ToShortDateString();
                this.m_TodaysDateFolderName = this.m_TodaysDateFolderName.Replace("/", "-");
                this.m_ExportLogDescription = new List<string>();
                this.m_ExportEventLabel = new List<Table_Column.EventLabel>();
                this.m_EnqueueDequeueEvent = new AutoResetEvent(false);
                this.m_objManager = new MailExaminerManager.MailExaminerManager();
                // These subscriptions route the manager's export, folder-completion, file-found
                // and percentage notifications into this class's handlers.
                this.m_objManager.eExportComplete += new MailExaminerManager.MailExaminerManager.ExportComplete(this.m_objManager_eExportComplete);
                this.m_objManager.eFolderItemsCompleted += new MailExaminerManager.MailExaminerManager.Folder_Items_Completed(this.m_objManager_eFolderItemsCompleted);
                this.m_objManager.eExportStatus += new MailExaminerManager.MailExaminerManager.ExportStatus(this.m_objManager_eExportStatus);
                this.m_AttachmentQueue = new Queue();
                // The indexing-fields path is copied once at construction; a later change to the
                // MessageClass value does not reach this manager.
                this.m_objManager.m_IndexingFieldsXmlFilePath = MessageClass.str_IndexingFieldsXmlFilePath;
                this.m_objManager.eFileFound_IStorageReader += new MailExaminerManager.MailExaminerManager.FileFoundDelegate(this.m_objManager_eFileFound_IStorageReader);
                this.m_objManager.eUpdatePercentage_IStorageReader += new MailExaminerManager.MailExaminerManager.UpdatePercentage_IStorageReader(this.m_objManager_eUpdatePercentage_IStorageReader);
                this.m_dictFolderIDAndFolderPath = new Dictionary<string, Folder>();
                this.LoadBlankEvidenceListDataTable();
                this.m_dtCategoryAndIcon = this.GetBlankCategoryIconDataTable();
                this.m_arrLstSelectedAttachmentItems = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_ObjDicSelectedEvid_AttachId = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_arrLstSingleEvidenceAttachmentList = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_arrLstSearchAttachmentList = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpMails = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpSingleMail = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpEvidenceMails = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpSearchMails = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_FilePathAndAttachmentsList = new Dictionary<string, DataTable>();
                this.m_objExportReportDt = new DataTable();
                this.m_ExportReport_LongPathDT = new DataTable();
                this.m_dicExpContacts = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpEvidenceContacts = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dicExpSearchContacts = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                this.m_dictReaderIDAndScanType = new Dictionary<string, string>();
                // Must run after the export report table is created two lines above, since it adds
                // columns to that instance.
                this.AddColumnsToExportReportDataTable();
                this.m_objCpuUsage = new CpuUsage();
                // A missing key leaves the shared flag as it was. A present but unparseable value
                // sets it to false, because bool.TryParse writes false to its out argument on
                // failure.
                if (ConfigurationManager.AppSettings["CalculateMD5HashValue"] != null)
                {
                    bool.TryParse(ConfigurationManager.AppSettings["CalculateMD5HashValue"], out MessageClass.CalculateMd5Value);
                }
                this.SetAppPath();
                this.m_ExtensionAndReaderName = new Dictionary<string, string>();
                // This is the table the file-found handler appends rows to, so it has to exist
                // before the storage reader starts reporting files.
                this.m_dtE01SingleFileDetails = DataStore.GetE01FileDetailsBlankDT();
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, this.CLASS_NAME, ex);
            }
        }
        private void m_objManager_eExportFileNameChanged(TORTEZA.Writer.ExportFileInfo p_ExportFileInfo)
		{
		}
		/// <summary>
		/// Passes the path straight to the manager; any exception from the setter is logged rather
		/// than thrown.
		/// </summary>
		internal void SetTempStoragePathPropertyOfManager(string TempStoragePath)
		{
			try
			{
				this.m_objManager.TempStoragePath = TempStoragePath;
			}
			catch (Exception ex)
			{
				this.m_objLogFile.LogError(this.CLASS_NAME, "SetTempStoragePathPropertyOfManager", ex);
			}
		}
        /// <summary>
        /// Relays the manager's percentage to this class's own subscribers, and does nothing when
        /// there are none.
        /// </summary>
        private void m_objManager_eUpdatePercentage_IStorageReader(int p_Percentage)
        {

            if (this.eUpdatePercentage_IStorageReader != null)
            {
                this.eUpdatePercentage_IStorageReader(p_Percentage);
            }
        }
		/// <summary>
		/// Prefixes every element with the separator and then trims separators from both ends:
		/// ["C:","dir","f"] with ';' becomes ";C:;dir;f" and then "C:;dir;f". Concatenating onto
		/// null acts as an empty string. A null or empty list returns null. The trim also strips
		/// separators sitting at the edges of the first or last element.
		/// </summary>
		private string GetFilePathInConcatenatedForm(List<string> Paths, char p_Seperator)
		{
			string text = null;
			char value = p_Seperator;
			try
			{
				if (Paths != null && Paths.Count > 0)
				{
					foreach (string current in Paths)
					{
						text = text + value + current;
					}
				}
				if (!string.IsNullOrEmpty(text))
				{
					text = text.Trim(new char[]
					{
						value
					});
				}
			}
			catch (Exception ex)
			{
				this.m_objLogFile.LogError(this.CLASS_NAME, "GetFilePaths", ex);
			}
			return text;
		}
		/// <summary>
		/// dt must already have the columns named here, which the blank E01 details table provides.
		/// The row starts unchecked and keeps the SysFile object itself in Tag, so later code can
		/// reach the original item.
		/// </summary>
		private void AddRowToE01FileDetailsDT(SysFile p_SysFile, ref DataTable dt)
		{
			DataRow dataRow = dt.NewRow();
			dataRow["CheckBox"] = false;
			dataRow["FilePath"] = this.GetFilePathInConcatenatedForm(p_SysFile.FilePath, ';');
			dataRow["FileName"] = p_SysFile.Name;
			// Integer division truncates to whole megabytes: 5,242,879 bytes gives 5119 and then
			// 4, so any file under 1 MB shows as 0.
			dataRow["Size"] = p_SysFile.ActualSize / 1024L / 1024L;
			// Every row is labelled with the storage-file reader type, and the type and E01 path
			// come from the current shared selection, not from the file itself.
			dataRow["ReaderType"] = MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.STORAGE_FILE);
			dataRow["Type"] = this.GetFileTypeWithoutExtension(MessageClass.str_SelectedFileType);
			dataRow["E01FilePath"] = MessageClass.SelectedE01FilePath;
			dataRow["Tag"] = p_SysFile;
			dt.Rows.Add(dataRow);
		}
		/// <summary>
		/// Each file the manager reports is appended to the shared single-file details table built
		/// in the constructor.
		/// </summary>
		private void m_objManager_eFileFound_IStorageReader(SysFile p_SysFile)
		{
			this.AddRowToE01FileDetailsDT(p_SysFile, ref this.m_dtE01SingleFileDetails);
		}
	}
}
