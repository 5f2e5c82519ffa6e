/*
 * Event handlers and helpers for the main mail-review form: grid column settings, keyword result
 * loading, on-demand keyword search, the server connection selector, smart review, and case
 * import. Keyword work runs on BackgroundWorker threads that call the business-logic object and
 * the keyword search control, and touch the UI through Invoke-marshalling helpers. Case import
 * starts on the UI thread, runs ImportCaseThread through an asynchronous delegate (decompress,
 * locate and parse the case details XML, check for duplicates, create the case), and reports back
 * through OnImportCaseCompletion. Shared state includes the static MessageClass case fields, the
 * ImportCaseCompleted flag and the m_ComboBoxCallOnLoad flag.
 */
using MailExaminer.Classes;
using static MailExaminer.Classes.Column_Display;
using static MailExaminer.Classes.Mail_DataStore;
using MailExaminer.UserControls;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace MailExaminer.Forms
{
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;

	using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
	using CommonUtility;
	using SelriVel.Tools.SearchUI;
	using DevComponents.DotNetBar;
	using MailXaminerCommonUtility;
	using Properties;
	using SysFramework.Tools;
	using SysFramework.Tools.SysForm;
	using SysFramework.Tools.SysTreeView;
	using PrinoVexReviewUtil;
	using Logger;
	using MailExaminerManager;

	public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
	{
		#region Constructor

		/// <summary>
		/// Builds the evidence grid's hidden-column list by taking the mail grid's hidden columns
		/// and appending the type column plus every attachment column. A null result from
		/// GetMailColumnsToHide is replaced with an empty list. The entries are appended to the
		/// list object that call returned, not to a copy. If an exception occurs, it is logged and
		/// whatever was added so far is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> GetEvidenceColumnsToHide()
		{
			List<string> colsToHide = new List<string>();
			try
			{
				colsToHide = GetMailColumnsToHide();
				if (colsToHide == null)
				{
					colsToHide = new List<string>();
				}

				colsToHide.Add(MailsDTCols.TYPE);
				colsToHide.Add(AttachmentsDTCols.ATTACHMENT_ICON);
				colsToHide.Add(AttachmentsDTCols.ATTACHMENT_NAME);
				colsToHide.Add(AttachmentsDTCols.ATTACHMENT_SIZE);
				colsToHide.Add(AttachmentsDTCols.COMMENTS);
				colsToHide.Add(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID);
				colsToHide.Add(AttachmentsDTCols.COMPLETE_MAIl_ID);
				colsToHide.Add(AttachmentsDTCols.EMBEDED_ATTACHMENT);
				colsToHide.Add(AttachmentsDTCols.EXTENSION);
				colsToHide.Add(AttachmentsDTCols.IMPORTANCE);
				colsToHide.Add(AttachmentsDTCols.MAIL_SUBJECT);
				colsToHide.Add(AttachmentsDTCols.REVIEW_STATUS);
				colsToHide.Add(AttachmentsDTCols.SELECT);
				colsToHide.Add(AttachmentsDTCols.SOURCE_FILE_NAME);
				colsToHide.Add(AttachmentsDTCols.ATTACHMENT_DATETIME);

			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetEvidenceColumnsToHide", exp);
			}
			return colsToHide;
		}

		/// <summary>
		/// Grid rows are grouped only by conversation subject; the returned list has exactly one
		/// entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> GetGroupByCols()
		{
			List<string> GroupByCol = new List<string>();
			try
			{
				GroupByCol.Add(MailsDTCols.CONVERSATION_SUBJECT);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetColumnsToHide", exp);
			}
			return GroupByCol;
		}

		/// <summary>
		/// Grid rows are sorted only by conversation date-time; the returned list has exactly one
		/// entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> GetSortByCols()
		{
			List<string> SortByCol = new List<string>();
			try
			{
				SortByCol.Add(MailsDTCols.CONVERSATION_DATETIME);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetSortByCols", exp);
			}
			return SortByCol;
		}

		/// <summary>
		/// Maps the attachment, duplicate and privilege column names to the images shown in their
		/// headers. Dictionary.Add throws on a repeated key, which the catch logs, leaving the
		/// entries added before it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, Image> GetHeaderColumnImages()
		{
			Dictionary<string, Image> imageColumn = new Dictionary<string, Image>();
			try
			{
				imageColumn.Add(MailsDTCols.ATTACHMENT, Resources.Attachment);
				imageColumn.Add(MailsDTCols.DUPLICATE, Resources.Duplicate);
				imageColumn.Add(MailsDTCols.PRIVILEGE, Resources.Lock);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetHeaderColumnImages", exp);
			}
			return imageColumn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetTagColName()
		{
			return MailsDTCols.COMPLETE_MAIL_ID;
		}
		#endregion

		#region Protected Methods

		#region Event Method
		#region TreeView Opetation
		/// <summary>
		/// Starts loading results for a selected keyword node on a new BackgroundWorker. Nodes
		/// whose NodeDetails or NodeDetails.Tag is null start no worker, so group nodes without a
		/// keyword do nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void trv_Keywords_AfterSelect(object sender, TreeViewEventArgs e)
		{
			BackgroundWorker objKeywordsLoader = null;
			Classes.BusinessLogic.NodeDetails objNodeDetails = null;

			try
			{
				objNodeDetails = (Classes.BusinessLogic.NodeDetails)e.Node.Tag;
				objKeywordsLoader = new BackgroundWorker();

				// The cast above yields null for a node with no Tag, so this check covers both
				// missing NodeDetails and a missing keyword.
				if (objNodeDetails != null && objNodeDetails.Tag != null)
				{
					objKeywordsLoader.DoWork += new DoWorkEventHandler(LoadKeywordresults_DoWork);
					objKeywordsLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadKeywordresults_RunWorkerCompleted);
					objKeywordsLoader.RunWorkerAsync(objNodeDetails);
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "trv_Keywords_AfterSelect", exp);
			}
			finally
			{
				objKeywordsLoader = null;
				objNodeDetails = null;
			}
		}

		/// <summary>
		/// Runs after LoadKeywordresults_DoWork, whose finally block has already hidden the loading
		/// strip; the call here repeats that step once the worker has finished.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadKeywordresults_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			m_objBusinessLogic_DisableLoadingToolStrip();
		}

		/// <summary>
		/// Runs on the worker thread. It resets the deep search, gathers the reader ids of files
		/// whose scan is complete, and has the business logic check or update the keyword against
		/// those readers. That call returns the path of the serialized results, which is then
		/// handed to the keyword search control for display.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadKeywordresults_DoWork(object sender, DoWorkEventArgs e)
		{
			// The keyword is the node's Tag converted to a string; trv_Keywords_AfterSelect only
			// starts this worker when that Tag is non-null.
			string strKeyword = string.Empty;
			string serializedPath = string.Empty;
			DataTable objCompleteScanDT = null;
			ArrayList objReaderIDs = null;
			Classes.BusinessLogic.NodeDetails objNodeDetails = null;

			try
			{
				m_objBusinessLogic_eEnblDsblAddKeyword(false);
				ResetSearch(SearchInstanceType.DEEP_SEARCH);
				m_objBusinessLogic_EnableLoadingToolStrip();

				objNodeDetails = (Classes.BusinessLogic.NodeDetails)e.Argument;
				strKeyword = Convert.ToString(objNodeDetails.Tag);
				objCompleteScanDT = m_objAllFileData.GetAllCompletedFiles_DT();
				objReaderIDs = new ArrayList();
				// The reader-id list is filled through the ref parameter from the completed-files
				// table, so only fully scanned sources are searched.
				m_objBusinessLogic.getScanCompletedReaderIdList(ref objReaderIDs, objCompleteScanDT);

				m_objBusinessLogic.CheckNUpdateKeyword(strKeyword, objReaderIDs, out serializedPath);

				LoadKeywordResults(strKeyword, serializedPath);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "LoadKeywordresults_DoWork", exp);
			}
			finally
			{
				EnableOrDisableTreeView(this.trv_Keywords, true);
				m_objBusinessLogic_DisableLoadingToolStrip();
				m_objBusinessLogic_eEnblDsblAddKeyword(true);
			}
		}

        /// <summary>
        /// Thin pass-through so the worker and other callers share one entry point to the keyword
        /// search control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadKeywordResults(string keyword, string deserializePath)
		{
			this.m_objKeywordSearchControl.LoadKeywordResults(keyword, deserializePath);
		}

		/// <summary>
		/// Performs an on-demand search for the keywords passed to RunWorkerAsync, over readers
		/// whose scan has completed. The argument must be exactly a string array; any other type
		/// does nothing. A null argument makes GetType throw inside the try, so it is only logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_KeywordSearch_DoWork(object sender, DoWorkEventArgs e)
		{
			DataTable objCompleteScanDT = null;
			ArrayList objReaderIDs = null;
			string[] arrKeywordsToSearch = null;

			try
			{
				if (e.Argument.GetType().Equals(typeof(string[])))
				{
					arrKeywordsToSearch = (string[])e.Argument;
					objReaderIDs = new ArrayList();
					objCompleteScanDT = m_objAllFileData.GetAllCompletedFiles_DT();
					// The add-file controls are disabled while the search runs and re-enabled in
					// backgroundWorker_KeywordSearch_RunWorkerCompleted.
					Visibility_ForKeywordSearch(false);

					m_objBusinessLogic.getScanCompletedReaderIdList(ref objReaderIDs, objCompleteScanDT);
					m_objBusinessLogic.StartOnDemandKeywordSearch(arrKeywordsToSearch, objReaderIDs, true);
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "backgroundWorker_KeywordSearch_DoWork", exp);
			}
		}

		/// <summary>
		/// Enables or disables both add-file tool strip controls. When called off the UI thread, it
		/// re-invokes itself through BoolParamDelegate on the UI thread and returns, which is why
		/// the worker's DoWork can call it directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Visibility_ForKeywordSearch(bool Enabled)
		{
			BoolParamDelegate objBoolParam = new BoolParamDelegate(this.Visibility_ForKeywordSearch);
			if (this.InvokeRequired)
			{
				this.Invoke(objBoolParam, new object[] { Enabled });
				return;
			}
			this.toolStrip_AddFile.Enabled = Enabled;
			this.toolStripButton_AddFile.Enabled = Enabled;
		}

		/// <summary>
		/// The progress form is closed outside the try, so it closes even if re-enabling the
		/// controls throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_KeywordSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				Visibility_ForKeywordSearch(true);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "backgroundWorker_KeywordSearch_RunWorkerCompleted", exp);
			}

			this.CloseProgressForm(ref m_KeywordsSearching);
		}

		/// <summary>
		/// Fills the connection selector with Disconnected (index 0) and Connected (index 1), then
		/// picks one based on whether any process with the uploader service's name is running. With
		/// none running, the upload-status column and the sync-all option are hidden; otherwise the
		/// business logic connects to the server. Nothing happens when the selector is hidden.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void FillComboBoxConnection()
		{
			try
			{
				if (toolStripCmBoxConnect.Visible)
				{
					toolStripCmBoxConnect.Items.Clear();
					toolStripCmBoxConnect.Items.Add(ConnectionClass.Disconnected);
					toolStripCmBoxConnect.Items.Add(ConnectionClass.Connected);
					// Items.Clear leaves SelectedIndex at -1, so setting it below always raises
					// SelectedIndexChanged. This flag makes that handler skip that one event
					// instead of treating it as a user choice.
					m_ComboBoxCallOnLoad = true;

					ServiceController objServiceController = new ServiceController(MessageClass.Uploader_Service_Name);
					Process[] processes = Process.GetProcessesByName(MessageClass.Uploader_Service_Name);
					if (processes.Length == 0)
					{
						toolStripCmBoxConnect.SelectedIndex = 0;
						m_objAllFileData.SetColumnVisibility("UploadStatus", false);
						m_objAllFileData.SetSyncAllVisibility(false);
					}
					else
					{
						toolStripCmBoxConnect.SelectedIndex = 1;
						m_objBusinessLogic.ConnectToServer(true);
					}
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "FillComboBoxConnection", exp);
			}
		}

		/// <summary>
		/// Reacts to the user changing the connection selector. The first event after
		/// FillComboBoxConnection is swallowed through m_ComboBoxCallOnLoad. Choosing Connected
		/// opens the server options dialog, and choosing Disconnected asks for confirmation before
		/// stopping the uploader service and hiding the upload columns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void toolStripCmBoxConnect_SelectedIndexChanged(object sender, EventArgs e)
		{
			string str_CaseName = string.Empty;
			string str_CaseID = string.Empty;
			try
			{
				if (m_ComboBoxCallOnLoad)
				{
					m_ComboBoxCallOnLoad = false;
					return;
				}
				if (toolStripCmBoxConnect.SelectedItem.Equals(ConnectionClass.Connected))
				{
					ServerOption objServerOption = new ServerOption(m_objBusinessLogic);
					objServerOption.ShowDialog();
					if (objServerOption.IsCancel)
					{
						// Setting SelectedItem here raises this handler again, which then runs the
						// Disconnected branch with its confirmation prompt.
						toolStripCmBoxConnect.SelectedItem = ConnectionClass.Disconnected;
					}
					else if (!string.IsNullOrEmpty(MessageClass.i_CurrentCaseID))
					{
						if (UtilShowAlert(MessageClass.constants.UTIL_MSG_CASE_WILL_RELOAD, Choice.YESNO, IconType.INFORMATION) == DialogResult.Yes)
						{
							m_objBusinessLogic.ConnectToServer(true);
							MessageClass.Start_StopService(true, MessageClass.Uploader_Service_Name);
							MessageClass.IsCloseCaseCall_CloseCaseToolStrip = false;
							// The case id and names are kept in locals and written back after
							// CloseCase and before OpenCase, so OpenCase reopens the case that was
							// open before the switch.
							str_CaseID = MessageClass.i_CurrentCaseID;
							str_CaseName = MessageClass.str_CaseName;
							CloseCase();
							MessageClass.i_CurrentCaseID = str_CaseID;
							MessageClass.str_CaseName = str_CaseName;
							MessageClass.str_CurrentCaseName = str_CaseName;
							OpenCase();
							m_objAllFileData.SetColumnVisibility("UploadStatus", true);
							m_objAllFileData.SetSyncAllVisibility(true);
						}
						else
						{
							toolStripCmBoxConnect.SelectedItem = ConnectionClass.Disconnected;
						}
					}
					else
					{
						m_objBusinessLogic.ConnectToServer(true);
						MessageClass.Start_StopService(true, MessageClass.Uploader_Service_Name);
						m_objAllFileData.SetColumnVisibility("UploadStatus", true);
						m_objAllFileData.SetSyncAllVisibility(true);
					}
				}
				else if (toolStripCmBoxConnect.SelectedItem.Equals(ConnectionClass.Disconnected) && UtilShowAlert(MessageClass.constants.UTIL_MSG_DISCONNECT_ALERT, Choice.YESNO, IconType.INFORMATION) == DialogResult.Yes)
				{
					UtilShowAlert(MessageClass.constants.UTIL_MSG_DISCONNECT_WARNING, Choice.OK, IconType.INFORMATION);
					m_objBusinessLogic.ConnectToServer(false);
					MessageClass.Start_StopService(false, MessageClass.Uploader_Service_Name);
					m_objAllFileData.SetColumnVisibility("UploadStatus", false);
					m_objAllFileData.SetSyncAllVisibility(false);
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "cmBoxConnection_SelectedIndexChanged", exp);
			}
		}
        
		/// <summary>
		/// Menu entry that opens the smart review dialog for the current case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void openSmartReviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenSmartReview();
		}
		#endregion

		/// <summary>
		/// Shows the smart review dialog in open-review mode for the current case name. The
		/// item-lookup handler is attached before Init and ShowDialog, so the dialog can request
		/// items through smartReviewSendForm_eGetItem for its whole lifetime.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenSmartReview()
		{
			try
			{
				SmartReviewSendFrm objSmartReviewSendForm = new SmartReviewSendFrm(SmartReviewMode.OPEN_REVIEW, MessageClass.str_CurrentCaseName);
				objSmartReviewSendForm.eGetItem += new SmartReviewSendFrm.GetItemHandler(smartReviewSendForm_eGetItem);
				objSmartReviewSendForm.Init();
				objSmartReviewSendForm.ShowDialog();
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "OpenSmartReview", exp);
			}
		}

		/// <summary>
		/// Creates a new Splash, stores it in the splash field and shows it modelessly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSplash()
		{
			splash = new Splash();
			splash.Show();
		}

		/// <summary>
		/// Callback for the smart review dialog: resolves an item id to its database record through
		/// the business logic.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object smartReviewSendForm_eGetItem(object itemID)
		{
			return m_objBusinessLogic.GetSearchItem_DB(itemID);
		}
		#endregion

		#region ToolStrip Button Click
		#region File
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion
		#endregion

		/// <summary>
		/// Any exception that escapes ImportCase is logged here so the menu click never throws into
		/// the message loop.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void importCaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
            try
            {
                ImportCase();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "importCaseToolStripMenuItem_Click", ex);
            }
		}

		/// <summary>
		/// Collects the case archive and target folder from the ImportCase dialog, then runs
		/// ImportCaseThread asynchronously with OnImportCaseCompletion as its callback. The
		/// progress dialog is shown only if the import has not already finished.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ImportCase()
		{
			try
			{
                // Reset before the async call, because the completion callback sets it to true;
                // the check after BeginInvoke reads it to skip the progress dialog when the import
                // finished first.
                ImportCaseCompleted = false;

				string CaseLocation = null;
				string ImportToLocation = null;

				ImportCase objImport = new ImportCase();
				if (objImport.ShowDialog() == DialogResult.OK)
				{
					CaseLocation = objImport.CaseLocation;
					ImportToLocation = objImport.ImportToLocation;
				}

				// Returns when the dialog reports the import as cancelled.
				if (objImport.IsImportCancel)
				{
					return;
				}

				ImportCaseParams objParams = new ImportCaseParams();
				objParams.CaseFilePath = CaseLocation;
				objParams.ImportToDirectoryPath = ImportToLocation;

				ImportCaseDelegate objDelegate = new ImportCaseDelegate(ImportCaseThread);
				// BeginInvoke runs ImportCaseThread on a thread-pool thread, and
				// OnImportCaseCompletion is then called on that same worker thread, not the UI
				// thread.
				objDelegate.BeginInvoke(objParams, new AsyncCallback(this.OnImportCaseCompletion), null);
				if (!ImportCaseCompleted)
				{
					this.ShowProgressDialog(this.m_ImportCaseProgress);
				}
			}
			catch (Exception ex)
			{
                m_objLogFile.LogError(CLASS_NAME, "ImportCase", ex);
			}
		}

		/// <summary>
		/// Completion callback, called on the worker thread. It casts to AsyncResult to recover the
		/// delegate, and EndInvoke returns ImportCaseThread's result. It then closes the progress
		/// form, sets ImportCaseCompleted, and shows an alert, which ShowSysFrameWorkShowAlert
		/// marshals onto the UI thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnImportCaseCompletion(IAsyncResult IasyncResult)
		{
			try
			{
				AsyncResult objResult = (AsyncResult)IasyncResult;
				ImportCaseDelegate dlgt = (ImportCaseDelegate)objResult.AsyncDelegate;
				ImportCaseReturnParams objRetParams = dlgt.EndInvoke(IasyncResult);
				this.CloseProgressForm(ref m_ImportCaseProgress);
				ImportCaseCompleted = true;
				// CaseExists is checked first because a duplicate case returns with Imported still
				// false; checking Imported first would report a duplicate as a failed import.
				if (objRetParams.CaseExists)
				{
					ShowSysFrameWorkShowAlert(MessageClass.constants.UTIL_MSG_CASE_ALREADY_IMPORTED);
				}
				else if (objRetParams.Imported)
				{
					ShowSysFrameWorkShowAlert(MessageClass.constants.UTIL_MSG_CASE_IMPORTED_SUCCESSFULLY);
				}
				else
				{
					ShowSysFrameWorkShowAlert(MessageClass.constants.UTIL_MSG_CASE_IMPORT_FAILED);
					MessageClass.str_CurrentCaseName = string.Empty;
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "OnImportCaseCompletion", exp);
			}
		}

		/// <summary>
		/// Carries a tree node together with a recursive-listing flag as a single argument object.
		/// </summary>
		internal class FolderAfterSelectParams
		{
			internal System.Windows.Forms.TreeNode SelectedTreeNode;
			internal bool RecursiveListing;
		}

		/// <summary>
		/// Argument bundle passed through the asynchronous import delegate.
		/// </summary>
		internal class ImportCaseParams
		{
			internal string CaseFilePath;
			internal string ImportToDirectoryPath;
			internal bool IsImportCancel;
		}

		/// <summary>
		/// Result of an import. Both flags false means the import failed; CaseExists true means it
		/// stopped because a case with the same name already exists.
		/// </summary>
		internal class ImportCaseReturnParams
		{
			internal bool CaseExists;
			internal bool Imported;
		}

		/// <summary>
		/// Imports a case archive: extracts it into a folder named after the archive, reads
		/// CaseDetails.mini from there, rejects the import if a case with that name exists, and
		/// otherwise creates the case from the extracted folder. Exceptions are logged and returned
		/// as a result with both flags false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ImportCaseReturnParams ImportCaseThread(ImportCaseParams p_ImportCaseParams)
		{
			bool Imported = false;
			ImportCaseReturnParams objRetParams = new ImportCaseReturnParams();

			try
			{
				string CaseFilePath = p_ImportCaseParams.CaseFilePath;
				string ImportToDirectoryPath = p_ImportCaseParams.ImportToDirectoryPath;

				// Example: target "D:\Cases\" and archive "E:\in\Alpha.zip" give "D:\Cases\Alpha";
				// trimming trailing backslashes keeps the separator from doubling.
				ImportToDirectoryPath = ImportToDirectoryPath.TrimEnd('\\') + @"\" + Path.GetFileNameWithoutExtension(CaseFilePath);

				bool decompressed = DecompressFile(CaseFilePath, ImportToDirectoryPath);
				if (decompressed == false)
				{
					m_objLogFile.LogError(CLASS_NAME, "ImportCaseThread", "decompression failed.");

					objRetParams.Imported = false;
					return objRetParams;
				}

				string CaseDetailsFilePath = GetCase_INI_FILE_PATH(ImportToDirectoryPath);
				CaseTabValue objCase = ReadCaseDetails(CaseDetailsFilePath);

				//Add a validation if case is already present in the application.
				bool caseExists = m_objBusinessLogic.CheckIfCaseAlreadyExists(objCase.CaseName);
				if (caseExists)
				{
					objRetParams.CaseExists = caseExists;
					return objRetParams;
				}

				// The case is created from the folder that holds CaseDetails.mini, taken from that
				// file's path and not from the extraction target.
				Imported = m_objBusinessLogic.CreateCaseFromImportedFile(objCase, Path.GetDirectoryName(CaseDetailsFilePath));
				objRetParams.Imported = Imported;
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError(CLASS_NAME, "ImportCaseThread", ex);
			}
			finally
			{
				//Clear currently loaded case.
				MessageClass.i_CurrentCaseID = null;
				// Running in finally, this clears the current case for every outcome, including
				// the early returns after a failed extraction or a duplicate case.
				MessageClass.str_CurrentCaseName = null;
				MessageClass.str_CaseName = null;
			}

			return objRetParams;
		}

		/// <summary>
		/// Returns the full path of the file named exactly "CaseDetails.mini" directly inside the
		/// given folder, or null when the path is empty, the folder is missing or the file is
		/// absent; each of those cases is logged. The name comparison uses string equality, so it
		/// is case-sensitive.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetCase_INI_FILE_PATH(string CaseDirectoryPath)
		{
			string CaseDetailsFilePath = null;
			try
			{
				if (!string.IsNullOrEmpty(CaseDirectoryPath))
				{
					if (Directory.Exists(CaseDirectoryPath))
					{
						DirectoryInfo objCaseDirectory = new DirectoryInfo(CaseDirectoryPath);
						FileInfo[] arrFilesInCasePath = objCaseDirectory.GetFiles("*.mini");
						if (arrFilesInCasePath != null && arrFilesInCasePath.Length > 0)
						{
							foreach (FileInfo objFile in arrFilesInCasePath)
							{
								if (objFile.Name == "CaseDetails.mini")
								{
									CaseDetailsFilePath = objFile.FullName;
									break;
								}
							}
						}

						if (string.IsNullOrEmpty(CaseDetailsFilePath))
						{
							m_objLogFile.LogError(CLASS_NAME, "GetCase_INI_FILE_PATH", "unable to find CaseDetails.mini file at location '" + CaseDirectoryPath + "'");
						}
					}
					else
					{
						m_objLogFile.LogError(CLASS_NAME, "GetCase_INI_FILE_PATH", "CaseDirectoryPath '" + CaseDirectoryPath + "' does not exists.");
					}
				}
				else
				{
					m_objLogFile.LogError(CLASS_NAME, "GetCase_INI_FILE_PATH", "CaseDirectoryPath path is null.");
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetCase_INI_FILE_PATH", exp);
			}
			return CaseDetailsFilePath;
		}

		/// <summary>
		/// Extracts a zip archive into the given folder and returns the Compressor's success flag;
		/// an exception is logged and reported as false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool DecompressFile(string CompressedFilePath, string DirectoryPathInWhichToDecompress)
		{
			bool Success = false;
			try
			{
				Compressor objCompressor = new Compressor();
				Success = objCompressor.DecompressZipFile(CompressedFilePath, DirectoryPathInWhichToDecompress);
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "DecompressFile", exp);
			}
			return Success;
		}

		/// <summary>
		/// Shows an OK/information alert, re-invoking itself on the UI thread when called from a
		/// worker such as OnImportCaseCompletion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSysFrameWorkShowAlert(string Msg)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ShowAlertDelegate(ShowSysFrameWorkShowAlert), new object[] { Msg });
				return;
			}
			SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, Msg, Choice.OK, IconType.INFORMATION);
		}

		/// <summary>
		/// Parses the case details XML into a CaseTabValue by copying each known attribute of the
		/// "Collection" elements. Attributes that are absent leave their fields unset. The case id
		/// is the business logic's MD5-based id of the case name. A fresh object is built for each
		/// Collection element, so with several, the last one wins. It returns null when the path is
		/// empty, the file is missing or no Collection element exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CaseTabValue ReadCaseDetails(string CaseDetailsFilePath)
		{
			CaseTabValue objCase = null;
			try
			{
				if (!string.IsNullOrEmpty(CaseDetailsFilePath))
				{
					if (File.Exists(CaseDetailsFilePath))
					{
						System.Xml.XmlDocument objXmlDoc = new System.Xml.XmlDocument();
						// Clearing XmlResolver stops Load from fetching external DTDs or entities
						// referenced by the file.
						objXmlDoc.XmlResolver = null;
						objXmlDoc.Load(CaseDetailsFilePath);
						System.Xml.XmlNodeList objCollNodes = objXmlDoc.GetElementsByTagName("Collection");
						if (objCollNodes != null && objCollNodes.Count > 0)
						{
							foreach (System.Xml.XmlNode objNode in objCollNodes)
							{
								objCase = new CaseTabValue();
								if (objNode.Attributes["Agency"] != null)
								{
									objCase.Agency = objNode.Attributes["Agency"].Value;
								}

								if (objNode.Attributes["CreationDate"] != null)
								{
									objCase.CaseCreationDate = objNode.Attributes["CreationDate"].Value;
								}

								if (objNode.Attributes["CaseDatabasePath"] != null)
								{
									objCase.CaseDatabasePath = objNode.Attributes["CaseDatabasePath"].Value;
								}

								if (objNode.Attributes["CaseDescription"] != null)
								{
									objCase.CaseDescription = objNode.Attributes["CaseDescription"].Value;
								}

								if (objNode.Attributes["CaseDupMD5Path"] != null)
								{
									objCase.CaseDupMD5Path = objNode.Attributes["CaseDupMD5Path"].Value;
								}

								if (objNode.Attributes["CaseInvestigator"] != null)
								{
									objCase.CaseInvestigator = objNode.Attributes["CaseInvestigator"].Value;
								}

								if (objNode.Attributes["CaseName"] != null)
								{
									objCase.CaseName = objNode.Attributes["CaseName"].Value;
									objCase.CaseID = m_objBusinessLogic.GetCaseNameMd5(objNode.Attributes["CaseName"].Value);
								}

								if (objNode.Attributes["CaseStatus"] != null)
								{
									objCase.CaseStatus = objNode.Attributes["CaseStatus"].Value;
								}

								if (objNode.Attributes["Email"] != null)
								{
									objCase.Email = objNode.Attributes["Email"].Value;
								}

								if (objNode.Attributes["Fax"] != null)
								{
									objCase.Fax = objNode.Attributes["Fax"].Value;
								}

								if (objNode.Attributes["ModifiedDate"] != null)
								{
									objCase.LastModifiedDate = objNode.Attributes["ModifiedDate"].Value;
								}

								if (objNode.Attributes["Phone"] != null)
								{
									objCase.Phone = objNode.Attributes["Phone"].Value;
								}
							}
						}
						else
						{
							m_objLogFile.LogError(CLASS_NAME, "ReadCaseDetails", "unable to find element by tagName:'Collection'");
						}
					}
					else
					{
						m_objLogFile.LogError(CLASS_NAME, "ReadCaseDetails", "File does not exists at location '" + CaseDetailsFilePath + "'");
					}
				}
				else
				{
					m_objLogFile.LogError(CLASS_NAME, "ReadCaseDetails", "CaseDetailsFilePath is null.");
				}
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "ReadCaseDetails", exp);
			}
			return objCase;
		}

		/// <summary>
		/// Tool strip button that shares the menu item's handler; the null sender and arguments are
		/// not read there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void tlStpBtnBuy_Click(object sender, EventArgs e)
		{
			tsbBuy_Click(null, null);
		}

		/// <summary>
		/// Opens the order page in the system's default handler for web addresses via
		/// Process.Start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void tsbBuy_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.vendor.example/mail-pro-plus/order-now.html");
			}
			catch (Exception exp)
			{
				m_objLogFile.LogError(CLASS_NAME, "helpContentsToolStripMenuItem1_Click", exp);
			}
		}

		#endregion

		#region Delegates

		private delegate void AddControlToSplitterDelegate(System.Windows.Forms.SplitContainer p_objSplitContainer, System.Windows.Forms.Control p_objControl, int PanelIndex);
		private delegate Classes.BusinessLogic.BookMarksReturnType AddDataToEvidenceListDelegate(object p_Params);
		private delegate void AddDupNodeToTreeView(string Count);
		private delegate void AddEvidenceComplition(int p_intTotalCount, string CurrentContext, bool Succeed);
		private delegate void AddNode(System.Windows.Forms.TreeNode parentNode, System.Windows.Forms.TreeNode ChildNode);
		internal delegate void AsynchKeywordDelegate(object param);
		private delegate void Attach_TreeViewUpdate(System.Windows.Forms.TreeNode p_objNode);
		/// <summary>
		/// Used by Visibility_ForKeywordSearch to re-invoke itself on the UI thread with its bool
		/// argument.
		/// </summary>
		private delegate void BoolParamDelegate(bool p_Boolean);
		private delegate void ChangeTreeNodeImageIndex(System.Windows.Forms.TreeNode p_node, int p_index);
		private delegate void ChangeTreeNodeImageIndexAdvanceScan(bool p_isRunning, string p_folderId, string p_filePath);

		#endregion
	}
}
