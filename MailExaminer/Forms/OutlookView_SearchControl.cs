/*
 * Resets the examiner window to its no-case state and builds the two search panels' controls,
 * along with the handlers those controls call back into. CloseCase can ask the user to confirm,
 * then closes any running search, clears the shared static case flags and the tree views, and
 * re-adds or clears the mail and evidence lists. It then creates or resets the general and keyword
 * search controls through CreateSearchUserControlObject, which builds a SearchUserControl from
 * static settings and wires it by panel name. The callbacks wired in RegisterSearchEvents pass
 * results, highlighting and resets to the business-logic object. They pick the search or keyword
 * instance from MessageClass.m_strCurrentContext, which CloseCase sets from the selected
 * navigation panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SelriVel.Tools.SearchUI.Classes;
using SelriVel.UI.MailPreview;
using MailExaminer.Classes;
using MailExaminer.UserControls;
using MailXaminerCommonUtility;
using SelriVel.Tools.SearchUI;
namespace MailExaminer.Forms
{
	partial class OutlookView
	{
		/// <summary>
		/// Returns the window to its state with no case open. Any exception is logged and
		/// swallowed. The finally block restores the cursor and forces a garbage collection however
		/// the reset ended, including the early return when the user answers No.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseCase()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				DialogResult dialogResult;
				// The prompt appears only when this flag is set. Answering No returns before the
				// flag is cleared further down, so it stays set for the next attempt.
				if (MessageClass.IsCloseCaseCall_CloseCaseToolStrip)
				{
					dialogResult = UtilShowAlert(MessageClass.constants.UTIL_MSG_CLOSE_CASE, SysFramework.Tools.Choice.YesNo, SysFramework.Tools.IconType.Question);
					if (dialogResult == DialogResult.No)
					{
						return;
					}
				}
				// An existing search control is closed here with true, and further down it is
				// closed again with false and reset. It therefore goes through two closes in one
				// call.
				if (m_objSearchControl != null)
				{
					m_objSearchControl.CloseSearch(true);
				}
				// Checked nodes are saved while the trees still hold them. The trees are emptied
				// later in this method, and after that there would be nothing to serialize.
				SerializeCheckedTreeNodes();
				SetCurrentlySelectedFileNameInUI(lblSelectedFileName, string.Empty);
				// Emptying m_ReaderIDs removes the source filter that
				// p_SearchUserControl_OnGetReaderID applies when the list is non-empty, so
				// searches fall back to every open file.
				if (m_ReaderIDs != null && m_ReaderIDs.Count > 0)
				{
					m_ReaderIDs.Clear();
				}
				EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, true);
				EnableOrDisableToolStripMenuItem(ImportReviewtoolStripMenuItem, false);

				#region resetting case state
				// These MessageClass values are static and outlive the case. Each one is put back
				// to its starting value here, so none carries over into the next case opened in
				// the same session.
				MessageClass.objSelectedScanType = MessageClass.ScanType.Quick;
				MessageClass.IsDeserializationInProgress = false;
				MessageClass.IsAddToEvidenceisGoingOn = false;
				MessageClass.IsCloseCaseCall_CloseCaseToolStrip = false;
				SkipCheckedEventOnDeserialize = false;
				MessageClass.AddBookMark_StopClicked = false;
				if (m_dtE01FileDetails != null && m_dtE01FileDetails.Rows.Count > 0)
				{
					m_dtE01FileDetails.Rows.Clear();
				}
				IsTreeNodeCheckUncheckManuallyCalled = false;
				MessageClass.str_AppDestinationPath = string.Empty;
				MessageClass.i_CurrentCaseID = string.Empty;
				// The case database is reinitialised with an empty path, after the application
				// path and case ID have already been blanked.
				m_objBusinessLogic.InitialiseCaseDB(string.Empty);
				m_objBusinessLogic.OpenFilesInTreeView = null;
				m_objBusinessLogic.ReviewMailDT = null;
				m_objBusinessLogic.ReviewAttachDT = null;
				MessageClass.str_CaseName = null;
				MessageClass.str_CurrentCaseName = null;
				m_TotalSourceFilesInCaseCounter = 0;
				MessageClass.MailNaviBarTopChkBoxChecked = false;
				MessageClass.EvidenceNaviBarTopChkBoxChecked = false;
				MessageClass.AttachNaviBarTopChkBoxChecked = false;
				SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.IsFirstImage = true;
				#endregion

				#region clearing tree views
				// Each tree is checked for null before its nodes are cleared, so a missing control
				// is skipped rather than throwing and ending the reset.
				if (trvFolder != null && trvFolder.Nodes != null)
				{
					trvFolder.Nodes.Clear();
				}
				if (trvEvidence != null && trvEvidence.Nodes != null)
				{
					trvEvidence.Nodes.Clear();
				}
				if (trv_Search != null && trv_Search.Nodes != null)
				{
					trv_Search.Nodes.Clear();
				}
				if (trv_Contact != null && trv_Contact.Nodes != null)
				{
					trv_Contact.Nodes.Clear();
				}
				if (trv_Keywords != null && trv_Keywords.Nodes != null)
				{
					trv_Keywords.Nodes.Clear();
				}
				if (treeView_Attachments != null && treeView_Attachments.Nodes != null)
				{
					treeView_Attachments.Nodes.Clear();
				}
				// The cached node references are nulled once the trees are empty, so nothing still
				// points at nodes of the closed case. Code that fills the trees again must
				// recreate them.
				m_RootNode = null;
				m_objMailBoxNode = null;
				m_objSearchMailBoxNode = null;
				m_objCaseNode = null;
				m_objDuplicateNode = null;
				m_objDeletedNode = null;
				m_objSearchRootNode = null;
				m_objContactRootNode = null;
				m_objEvidenceRootNode = null;
				m_objEvidenceAll = null;
				m_objEvidenceCaseNode = null;
				m_objSearchCaseNode = null;
				m_objContactCaseNode = null;
				m_objKeywordCaseNode = null;
				AddKeywordToTreeView = true;
				#endregion

				LoadSplitter_WithGivenTab(exNavigationPanel_Mails);
				// The result and highlight callbacks below act only when this name equals the
				// search or keyword panel name. Otherwise they return null or an empty string.
				MessageClass.m_strCurrentContext = exNavigationBar.SelectedPanel.Name;
				if (m_objAllFileData != null)
				{
					m_objAllFileData.ClearGridView();
					m_objAllFileData.ClearChart();
				}
				// Clearing Panel2 has its own empty catch, so a failure there does not stop the
				// rest of the reset. The mail list is added back to this panel just below.
				try
				{
					if (splitContainer1.Panel2.Controls.Count > 0)
					{
						splitContainer1.Panel2.Controls.Clear();
					}
				}
				catch
				{
				}
				EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, true);
				EnableOrDisableToolStripMenuItem(importCaseToolStripMenuItem, true);

				#region mails list
				// The mail list is built once and its events are registered only on that first
				// build. Later closes reuse the same instance and only clear its rows, views and
				// duplicate controls, so handlers are never attached twice.
				if (m_objMailsList == null)
				{
					m_objMailsList = new MailsList(m_objBusinessLogic, m_font, m_objSYSLocal, false);
					registerMailListEvents();
					m_objMailsList.Dock = DockStyle.Fill;
					m_objMailsList.DisableHeaderCheckBox();
				}
				else
				{
					m_objMailsList.SetSelectedFolder("Mails");
					m_objMailsList.UnCheckCKBox();
					m_objMailsList.DisableHeaderCheckBox();
					m_objMailsList.ClearGridViewRows();
					m_objMailsList.dataGridView_MailItems.ClearSysGridView();
					m_objMailsList.ClearAllControlsData();
					m_objMailsList.ClearDataOfConversationView();
					m_objMailsList.ClearDuplicateControls();
				}
				splitContainer1.Panel2.Controls.Add(m_objMailsList);
				#endregion

				// A fresh list replaces the previous source-file list rather than clearing it in
				// place.
				m_SourceFilesInTreeView = new List<string>();

				#region evidence list
				// The evidence list follows the same build-once pattern. The contact list is
				// cleared only when an evidence list already exists.
				if (m_objEvidenceList == null)
				{
					m_objEvidenceList = new EvidenceList(m_objBusinessLogic, m_font);
					RegisterEvidenceEvents();
				}
				else
				{
					m_objEvidenceList.ClearData();
					m_objEvidenceList.ObjMailList.ClearDataOfConversationView();
					m_objEvidenceList.ObjMailList.SwitchView(MailsList.View.NormalView);
					if (m_objContactList != null)
					{
						m_objContactList.ClearData();
					}
					m_objEvidenceList.UncheckCkBox();
				}
				#endregion

				m_objBusinessLogic.ResetVariables();
				// The no-preview image and the application and preview directories are recreated.
				// A failure in any of them is only logged, and the reset continues.
				if (!CreateNoPreViewAvailable())
				{
					m_objLogFile.LogInformation(CLASS_NAME + "CloseCase" + "NoPreviewFileNotCreate");
				}
				if (!CreateAppDirectory())
				{
					m_objLogFile.LogInformation(CLASS_NAME + "CloseCase" + "Directory Not Created");
				}
				if (!CreatePreviewFileDirectory())
				{
					m_objLogFile.LogInformation(CLASS_NAME + "CloseCase" + "Directory Not Created");
				}
				lblTotalFilesCountValue.Text = "00";
				lblSelectedFileName.Text = "";
				EnableOrDisableToolStripMenuItem(saveCaseToolStripMenuItem, false);
				EnableOrDisableToolStripMenuItem(closeCaseToolStripMenuItem, false);
				EnableOrDisableToolSrtipButton(toolStripBtn_Export, false);
				if (m_objAttachmentList != null)
				{
					m_objAttachmentList.dataGridView_AttachmentsItems.ClearSysGridView();
					m_objAttachmentList.ClearAllControlsData();
					m_objAttachmentList.UnCheckTopCkBox();
					m_objAttachmentList.DisableHeaderCheckBox();
				}

				#region search controls
				// Each search control is constructed once and afterwards only closed and reset.
				// The general control gets the filter panel (true) and the keyword control does
				// not (false).
				if (m_objSearchControl == null)
				{
					var searchDisplayOptions = new TORTEZA.MailExaminerCommon.SearchUserControlDisplayOptions();
					searchDisplayOptions.btnRemoveDuplicates = MessageClass.ShowRemoveDuplicatesButton;
					// The factory returns null when construction throws, so the caption is set
					// only after a separate null check.
					m_objSearchControl = CreateSearchUserControlObject(null, true, "exNavigationPanel_Search", searchDisplayOptions);
				}
				else
				{
					m_objSearchControl.CloseSearch(false);
					m_objSearchControl.ResetValues();
				}
				if (m_objSearchControl != null)
				{
					m_objSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_SEARCH_CONTROL_CAPTION);
				}
				if (m_objKeywordSearchControl == null)
				{
					// The keyword control shows Add Keywords and hides the close, open-saved, save
					// and look-for buttons. Remove Duplicates follows the same static switch as
					// the general control.
					var keywordDisplayOptions = new TORTEZA.MailExaminerCommon.SearchUserControlDisplayOptions();
					keywordDisplayOptions.btnAddKeywords = true;
					keywordDisplayOptions.btnCloseSearchResult = false;
					keywordDisplayOptions.btnOpenSearchSavedResult = false;
					keywordDisplayOptions.btnSaveSearchResult = false;
					keywordDisplayOptions.btnLookFor = false;
					keywordDisplayOptions.btnRemoveDuplicates = MessageClass.ShowRemoveDuplicatesButton;
					m_objKeywordSearchControl = CreateSearchUserControlObject(null, false, "exNavigationPanel_Keyword", keywordDisplayOptions);
				}
				else
				{
					m_objKeywordSearchControl.CloseSearch(false);
				}
				if (m_objKeywordSearchControl != null)
				{
					m_objKeywordSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_KEYWORDSEARCH_CONTROL_CAPTION);
				}
				#endregion

				// Search, View Evidence, Home and Logs are set hidden. Any other field keeps
				// whatever default ToolStrip_VisibleItems gives it.
				MessageClass.ToolStrip_VisibleItems visibleItems = new MessageClass.ToolStrip_VisibleItems();
				visibleItems.Search = false;
				visibleItems.View_Evidence = false;
				visibleItems.Home = false;
				visibleItems.Logs = false;
				Show_Hide_ToolStrip_Options(visibleItems);
				if (m_objAllFileData != null)
				{
					// A new empty map replaces the path-to-checkbox map, which drops every check
					// state of the closed case.
					m_objAllFileData.m_FilePathAndCheckBoxState = new Dictionary<string, bool>();
				}
				if (m_objMailsList != null)
				{
					m_objMailsList.ClearDataOfConversationView();
					m_objMailsList.SwitchView(MailsList.View.NormalView);
				}
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError(CLASS_NAME, "CloseCase", ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				GC.Collect();
			}
		}

		/// <summary>
		/// Builds one SearchUserControl from shared settings. AppStoragePath is read from
		/// MessageClass.str_AppDestinationPath at call time, and CloseCase has just emptied it.
		/// Stem, wildcard, fuzzy, privilege, contact and unique-result options are always off. If
		/// construction throws, the error is logged and null is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private SearchUserControl CreateSearchUserControlObject(string p_searchResultsArchivePath, bool p_showFilter, string NavigationBar, TORTEZA.MailExaminerCommon.SearchUserControlDisplayOptions DisplayOptions)
		{
		    SearchUserControl objSearchControl = null;
		    try
		    {
		        #region initializing search control parameters

		        var objParams = new SearchUserControl.SearchUserControlParams
		        {
		            IndexingFields_XML_FileName = MessageClass.str_IndexingFieldsXmlFilePath,
		            GridViewHeaders_XML_FileName = MessageClass.str_GridViewHeadersXmlFilePath,
		            AppStoragePath = MessageClass.str_AppDestinationPath,
		            searchResultsArchivePath = p_searchResultsArchivePath,
		            LocalLibrary = m_objSYSLocal,
		            SelectedLang = MessageClass.str_SelectedLanguage,
		            ShowContacts = false,
		            ShowFilterControl = p_showFilter,
		            DispalyOptions = DisplayOptions,
		            ShowStemSearch = false,
		            ShowWildCardSearch = false,
		            ShowFuzzySearch = false,
		            ShowIsPrevilage = false,
		            PerformGlobalSearchOnSingleConcatenatedField  = MessageClass.PerformGlobalSearchOnSingleConcatenatedField,
					ShowUniqueResults = false
		        };

		        #endregion

		        objSearchControl = new SearchUserControl(objParams);

		        // Only two panel names attach handlers. Any other name, for example
		        // "exNavigationPanel_Mails", returns a control with no events wired.
		        switch (NavigationBar)
		        {
		            case "exNavigationPanel_Search":
		                RegisterSearchEvents(objSearchControl); break;
		            case "exNavigationPanel_Keyword":
		                RegisterKeywordSearchEvents(objSearchControl); break;
		            default:
		                break;
		        }
		    }
		    catch (Exception ex)
		    {
		        m_objLogFile.LogError(CLASS_NAME.ToString(), "CreateSearchUserControlObject", ex);
		    }
		    return objSearchControl;
		}
		/// <summary>
		/// registering search events of the search control
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterSearchEvents(SearchUserControl p_SearchUserControl)
		{
			#region Search Control
			// Builds the result grid's context menu and attaches every handler and path to the
			// given control. Failures are logged, and whatever was already attached stays
			// attached.
			ContextMenuOptions ContextMenuOptions = null;
			try
			{
				#region Context Menu Option selection
				ContextMenuOptions = new ContextMenuOptions();

				ContextMenuOptions.ExportMenuItem = true;
				// Add to Evidence and the privilege mark and unmark options come straight from the
				// feature switches. Export and ShowSingleItem are always requested.
				ContextMenuOptions.AddToEvidenceMenuItem = MailExaminer.Classes.Features.IsBookmarksView;
				
				ContextMenuOptions.MarkAsPrivilegeItem = MailExaminer.Classes.Features.IsPrivilagesView;
				ContextMenuOptions.UnMarkAsPrivilegeItem = MailExaminer.Classes.Features.IsPrivilagesView;
				ContextMenuOptions.ShowSingleItem = true;


				MailExaminer.Classes.ContextMenuClass objContext = new MailExaminer.Classes.ContextMenuClass(ContextMenuOptions);
				// The image handler is attached before SetContextMenuImage, so it is already in
				// place if that call raises the image event.
				objContext.GetImageEvent += new Classes.ContextMenuClass.GetImageDelegate(m_objBusinessLogic_GetImageEvent);
				objContext.SetContextMenuImage(ContextMenuOptions);
				objContext.m_markAsPrivilegeItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(m_markAsPrivilegeItem_DropDownItemClicked);
				#endregion

				// The menu built above is the result grid's; its items do what the toolbar's Export and
				// Add to Evidence buttons do.
				objContext.m_exportMenuItem.Click += toolStripBtn_Export_Click;
				objContext.m_addToEvidenceMenuItem.Click += toolStrip_AddToEvidenceList_Click;
				p_SearchUserControl.GridViewContextMenu = objContext.m_objContextMenu;
				p_SearchUserControl.OnSearchClick += m_objSearchControl_OnSearchClick;
				p_SearchUserControl.OnResultRequest += m_objSearchControl_OnResultRequest;
				p_SearchUserControl.OnGetFolderID += m_objSearchControl_OnGetFolderID;
				p_SearchUserControl.OnGetReaderID += p_SearchUserControl_OnGetReaderID;

				p_SearchUserControl.OnSelectFolders += m_SearchUserControl_OnSelectFolders;
				p_SearchUserControl.OnSearchStarted += p_SearchUserControl_OnSearchStarted;
				p_SearchUserControl.OnSearchCompleted += p_SearchUserControl_OnSearchCompleted;

				p_SearchUserControl.OnShowProcessing += p_SearchUserControl_OnShowProcessing;
				p_SearchUserControl.OnHideProcessing += p_SearchUserControl_OnHideProcessing;

				// Removing before adding leaves exactly one copy of this handler even if
				// registration runs again on the same control. The other handlers are only added.
				p_SearchUserControl.OnStopSearchEngine -= p_SearchUserControl_OnStopSearchEngine;
				p_SearchUserControl.OnStopSearchEngine += p_SearchUserControl_OnStopSearchEngine;

				// These paths are built from the folder of the running assembly, so they resolve
				// beside the executable whatever the current directory is. GetDirectoryName strips
				// the file name from Location.
				p_SearchUserControl.PreviewFolderPath = MessageClass.str_AppFilePreviewPath;
				p_SearchUserControl.AttachmentIconPathXML = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\XML\\" + MessageClass.Attachment.XML_File_NAME;
				p_SearchUserControl.Image_NoPreviewAvailableFilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Images\\NoPreviewAvailable.gif";

				p_SearchUserControl.AddLogEvent += p_SearchUserControl_AddLogEvent;
				p_SearchUserControl.GetFieldsToSearchInEvent += p_SearchUserControl_GetFieldsToSearchInEvent;
				p_SearchUserControl.GetOriginalFieldNameEvent += p_SearchUserControl_GetOriginalFieldNameEvent;
				p_SearchUserControl.GetRegexTemplateObjectEvent += p_SearchUserControl_GetRegexTemplateObjectEvent;
				p_SearchUserControl.GetProperFieldNameEvent += p_SearchUserControl_GetProperFieldNameEvent;
				p_SearchUserControl.OnGetSearchResults += p_SearchUserControl_OnGetSearchResults;
				p_SearchUserControl.OnResetSearch += p_SearchUserControl_OnResetSearch;
				p_SearchUserControl.OnGetHighlightedTokenEvent += p_SearchUserControl_OnGetHighlightedTokenEvent;
				
				p_SearchUserControl.ProductName = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
				p_SearchUserControl.ColumnNamesAndTheirHeaderImages = GetHeaderColNameAndImgForSearchControl();

				// Mail and attachment previews get separate tab sets from the two static builders
				// below.
				SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails objMailTabRemove = GetSearchTabsVisibilityObjForMail();
				p_SearchUserControl.MailTabs = objMailTabRemove;
				p_SearchUserControl.AttachmentTabs = GetSearchTabsVisibilityObjForAttachment();
				// Advanced, predefined and proximity search are switched off for this control.
				p_SearchUserControl.ShowAdvanceSearch = false;
				p_SearchUserControl.ShowPreDefinedSearch = false;
				p_SearchUserControl.ShowProximitySearch = false;		
			}
			catch (Exception fex)
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "RegisterSearchEvents", fex);
			}
			#endregion Search Control
		}

		/// <summary>
		/// A reset request from the control always resets the general search instance, whichever
		/// panel is current.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void p_SearchUserControl_OnResetSearch()
		{
			ResetSearch(SearchInstanceType.Search);
		}

		/// <summary>
		/// Without a business-logic object the reset is skipped and only logged, under the
		/// handler's name rather than this method's.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetSearch(SearchInstanceType p_SearchInstanceType)
		{
			if (m_objBusinessLogic != null)
			{
				m_objBusinessLogic.ResetSearch(p_SearchInstanceType);
			}
			else
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "p_SearchUserControl_OnResetSearch", "businessLogic object is null.");
			}
		}

		/// <summary>
		/// The current panel name chooses the search instance whose tokens are highlighted. When no
		/// business logic exists, or the panel is neither search nor keyword, "" is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private string p_SearchUserControl_OnGetHighlightedTokenEvent(string Body, PrinoVex.ISearch.ISearch.MessagingItemType ItemType)
		{
			string strRetVal = "";
			if (m_objBusinessLogic != null)
			{
				if (MailExaminer.Classes.MessageClass.m_strCurrentContext == "exNavigationPanel_Search")
				{
					strRetVal = m_objBusinessLogic.GetHighlightedToken(Body, ItemType, SearchInstanceType.Search);
				}
				else if (MailExaminer.Classes.MessageClass.m_strCurrentContext == "exNavigationPanel_Keyword")
				{
					strRetVal = m_objBusinessLogic.GetHighlightedToken(Body, ItemType, SearchInstanceType.KeywordSearch);
				}
			}
			else
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "p_SearchUserControl_OnGetHighlightedTokenEvent", "businessLogic object is null.");
			}
			return strRetVal;
		}

		/// <summary>
		/// The control gets null, not an empty list, in three cases: the business logic is null,
		/// the current panel is neither search nor keyword, or the lookup throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private List<PrinoVex.ISearch.ISearch.Result> p_SearchUserControl_OnGetSearchResults(PrinoVex.ISearch.GetResultsParams objParams)
		{

			try
			{
				if (m_objBusinessLogic != null)
				{
					if (MailExaminer.Classes.MessageClass.m_strCurrentContext == "exNavigationPanel_Search")
					{
						return m_objBusinessLogic.GetSearchResults(objParams, SearchInstanceType.Search);
					}
					else if (MailExaminer.Classes.MessageClass.m_strCurrentContext == "exNavigationPanel_Keyword")
					{
						return m_objBusinessLogic.GetSearchResults(objParams, SearchInstanceType.KeywordSearch);
					}
				}
				else
				{
					m_objLogFile.LogError(CLASS_NAME.ToString(), "p_SearchUserControl_OnGetSearchResults", "businessLogic object is null.");
				}
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "p_SearchUserControl_OnGetSearchResults", ex);
			}
			return null;
		}

		/// <summary>
		/// These three handlers pass the control's field-name and regex-template requests unchanged
		/// to the form's own helpers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private object p_SearchUserControl_GetProperFieldNameEvent(object p_FieldName, object SelectedTemplate)
		{
			return GetProperFieldName(p_FieldName, SelectedTemplate);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private RegularExpressionTemplate p_SearchUserControl_GetRegexTemplateObjectEvent(string RegexTemplate)
		{
			return GetRegexTemplateObject(RegexTemplate);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private string p_SearchUserControl_GetOriginalFieldNameEvent(string FieldName)
		{
			return GetOriginalFieldName(FieldName);
		}

		/// <summary>
		/// The out list is set to null first, so it has a value if creating the list throws. If a
		/// later reader lookup throws, the caller receives the ids gathered up to that point.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void p_SearchUserControl_OnGetReaderID(out List<string> p_ReaderIdArray)
		{
			p_ReaderIdArray = null;
			try
			{
				p_ReaderIdArray = new List<string>();
				if (m_objBusinessLogic.OpenFilesInTreeView != null && m_objBusinessLogic.OpenFilesInTreeView.Count > 0)
				{
					string readerId;
					foreach (string path in m_objBusinessLogic.OpenFilesInTreeView)
					{
						readerId = m_objBusinessLogic.GetReaderGUID_FileMd5(path);
						// Empty ids are skipped and duplicates are kept once. For example, three
						// open files where two resolve to the same reader id give a list of two
						// ids. Each Contains check scans the list, so the cost grows with the
						// square of the file count.
						// When sources are ticked in the Search panel's tree (m_ReaderIDs, noted by
						// the folder request), only those are kept.
						if (!string.IsNullOrEmpty(readerId) && !p_ReaderIdArray.Contains(readerId) && (m_ReaderIDs.Count == 0 || m_ReaderIDs.Contains(readerId)))
						{
							p_ReaderIdArray.Add(readerId);
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "p_SearchUserControl_OnGetReaderID", ex);
			}
		}

		/// <summary>
		/// Every request gets the single field "AllNotAnalyzed", whatever expression details are
		/// passed in.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> p_SearchUserControl_GetFieldsToSearchInEvent(RegularExpressionDetails p_ExpressionDetails)
		{
			return new List<string> { "AllNotAnalyzed" };
		}

		/// <summary>
		/// Each call returns a new object. Mail previews show the normal, header, MIME, RTF, HTML,
		/// hex, mail-property, attachment and attachment-property tabs, while comments, contacts,
		/// contact properties and email hops are hidden.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails GetSearchTabsVisibilityObjForMail()
		{
			return new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails
			{
				CommentsView = false,
				AttachmentPropertiesView = true,
				ContactView = false,
				EmailHopView = false,
				HexView = true,
				HTMLView = true,
				MessageHeaderView = true,
				MIMEView = true,
				RTFView = true,
				AttachmentView = true,
				ContactPropertyView = false,
				MailPropertiesView = true,
				NormalMailView = true
			};
		}

		/// <summary>
		/// Attachment previews keep the normal, attachment, attachment-property and hex tabs. The
		/// mail-specific tabs (HTML, header, MIME, RTF and mail properties) are hidden.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails GetSearchTabsVisibilityObjForAttachment()
		{
			return new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails
			{
				CommentsView = false,
				AttachmentPropertiesView = true,
				ContactView = false,
				EmailHopView = false,
				HexView = true,
				HTMLView = false,
				MessageHeaderView = false,
				MIMEView = false,
				RTFView = false,
				AttachmentView = true,
				ContactPropertyView = false,
				MailPropertiesView = false,
				NormalMailView = true
			};
		}

		/// <summary>
		/// The map gets the lock icon for the IsMarkAsPrivilage column only when the privilege view
		/// is enabled, and otherwise comes back empty. It is null only if creating the dictionary
		/// throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, Image> GetHeaderColNameAndImgForSearchControl()
		{
			Dictionary<string, Image> ColumnNamesAndTheirHeaderImages = null;
			try
			{
				ColumnNamesAndTheirHeaderImages = new Dictionary<string, Image>();
				if (MailExaminer.Classes.Features.IsPrivilagesView)
				{
					ColumnNamesAndTheirHeaderImages.Add("IsMarkAsPrivilage", Properties.Resources.Lock);
				}
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError(CLASS_NAME.ToString(), "GetHeaderColNameAndImgForSearchControl", ex);
			}
			return ColumnNamesAndTheirHeaderImages;
		}




	}
}
