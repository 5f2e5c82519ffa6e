/*
 * Builds and serves the lookup data that the mail examiner UI uses to show icons and group
 * attachments. Encrypted XML files are decrypted and parsed into a category-to-extensions
 * dictionary and into rows of the shared m_dtCategoryAndIcon table, which holds a lower-cased name
 * and the full path of an icon under the executable's Images folder. AddCategoryImagesToImageList
 * later loads those icons into an ImageList and writes each image's index back into the same rows.
 * That ImageList is handed back through CopyImageList and then used by
 * FillListViewWithSupportedTypes, so the loaders must run before the images are added, and the
 * copy before the list view is filled. The remaining helpers cover grid binding, data table
 * shaping, sorting and process control, and each one logs exceptions instead of rethrowing them.
 */
namespace MailExaminer.Classes
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
	using System.Xml;

	using TORTEZA.MailExaminerCommon;
	using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
    using Logger;
    using SysFramework.Tools;
    using SysFramework.Tools.SysDataGridView;
    using System.Linq;


	public partial class BusinessLogic
	{
	#region Functions

		#region Set_Image_Index

		/// <summary>
		/// Gives a folder tree node its icon from its display name, using a case-sensitive exact
		/// match against a fixed set of mail folder names. Any other name, including a custom user
		/// folder, falls to the default index. The numbers are positions in the tree's image list,
		/// so reordering that list changes which icon each folder shows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void setImageIndex(ref System.Windows.Forms.TreeNode p_treeNode, string p_FolderName)
		{
			try
			{
				switch (p_FolderName)
				{
					case "Inbox":
						p_treeNode.ImageIndex = 1;
						break;
					case "Outbox":
						p_treeNode.ImageIndex = 3;
						break;
					case "Sent Items":
						p_treeNode.ImageIndex = 4;
						break;
					case "Deleted Items":
						p_treeNode.ImageIndex = 5;
						break;
					case "Junk E-mail":
						p_treeNode.ImageIndex = 2;
						break;
					case "Drafts":
						p_treeNode.ImageIndex = 6;
						break;
					case "Notes":
						p_treeNode.ImageIndex = 7;
						break;
					case "Search Folders":
						p_treeNode.ImageIndex = 9;
						break;
					case "Calendar":
						p_treeNode.ImageIndex = 11;
						break;
					case "Task":
						p_treeNode.ImageIndex = 12;
						break;
					case "Contact":
						p_treeNode.ImageIndex = 13;
						break;
					default:
						p_treeNode.ImageIndex = 8;
						break;
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "setImageIndex", objException);
			}
		}

		#endregion Set_Image_Index

		#region IsThereAnySavedCaseInDB

		/// <summary>
		/// Returns true only when the CASE table query returns at least one row in its first table.
		/// A null data set, an empty result or any exception during start-up or the query all give
		/// false, so callers cannot tell "no cases" apart from "database unreachable" by the result
		/// alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool IsThereAnySavedCaseInDB()
		{
			const string METHOD_NAME="IsThereAnySavedCaseInDB";
			bool _bDBHaveCases=false;

			System.Data.DataSet objDs=null;
			MailExaminerManager.MailExaminerManager objManager = null;

			try
			{
                // A new manager is built and initialised on every call instead of reusing
                // m_objManager, so this check does not depend on the state of the main manager.
                objManager = new MailExaminerManager.MailExaminerManager(true);
				objManager.InitialiseApp_Startup();

                // Two empty filters and a null last argument are passed so that the query is not
                // narrowed and the whole CASE table is read.
                objDs = objManager.GetFilteredDS(string.Empty, string.Empty, TableType.CASE, null);

			    if (objDs != null && objDs.Tables.Count > 0 && objDs.Tables[0].Rows.Count > 0)
			    {
			        _bDBHaveCases = true;
			    }

			    objDs = null;
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
			}

			return _bDBHaveCases;
		}

		#endregion

		#region Sort DataTable

		/// <summary>
		/// Returns a new sorted copy of the table, or null if the sort expression is rejected (for
		/// example when the column name does not exist). The input table itself is left unsorted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DataTable SortDTByColumn(DataTable dtToSort, string SortColumnName, SortType objSortType)
		{
			DataTable dt = null;
			try
			{
				DataView dv = new DataView(dtToSort);
				// The sort expression is the column name, a space, and the enum member's name, so
				// SortType's member names must be words that DataView accepts as sort directions.
				// A column name that contains spaces would also need brackets here.
				dv.Sort = SortColumnName + " " + objSortType.ToString();
				dt = dv.ToTable();
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "SortDTByColumn", objException);
			}
			finally
			{
				dtToSort=null;
				SortColumnName = null;
			}

			return dt;
		}


	#endregion Sort DataTable

		#region Functionality

		//Load the file extensions in global variable according to their category and also get their icon images
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LoadFileExtensionsAndTheirCategory()
		{
			const string METHOD_NAME = "LoadFileExtensionsAndTheirCategory";
			string CategoryName = string.Empty;
			string DisplayName = string.Empty;
			string CategoryIcon = string.Empty;
			string SubCategoryIcon;
			ArrayList Extensions = null;
			ArrayList SubCategoryExtensions;
			FileProtection objFileProtection = null;
			CategoryDetails objCategoryDetails = null;
            XmlDocument objXmlDocument = null;
            XmlNodeList vmListOfCategory = null;
		    string strCategoryType;
			string DecryptedXmlFile = null;

			try
			{
				// The generic attachments category is always added to the icon table first, even
				// when the XML file is missing, so it is present in every run.
				AddAttachmentCategoryAndIcon(Attachments, "Attachment.png");
				
				// The dictionary is replaced rather than cleared, so calling this method again
				// drops every category loaded earlier. The icon table rows are not reset, though,
				// and each call appends more of them.
				m_dictCategoryAndTheirExtensions = new Dictionary<string, CategoryDetails>();
				//Proceed only if the specified file is present
				if (File.Exists(MessageClass.Attachment.XML_File_PATH))
				{
					//Initialise FIleProtection class that is used to decrypt the specified Xml File
					objFileProtection = new FileProtection();
					//Get the decrypted data in a string from the encrypted xml file
					DecryptedXmlFile = objFileProtection.DecryptXMLFile(MessageClass.Attachment.XML_File_PATH);
					//If decrypted data is not null and not empty
					if (!string.IsNullOrEmpty(DecryptedXmlFile))
					{
						//Inisilize XmlDocument
						objXmlDocument = new XmlDocument();
						//Load the decrypted string in xml document
						objXmlDocument.LoadXml(DecryptedXmlFile);
						//Get all the child nodes of Category Name Tag
						vmListOfCategory = objXmlDocument.GetElementsByTagName(MessageClass.Attachment.TAG_NAME);
						//If child nodes have atleast 1 Node
						if (vmListOfCategory != null && vmListOfCategory.Count > 0)
						{
							//Iterate each child node of Category
							foreach (XmlNode CategoryNode in vmListOfCategory)
							{
								try
								{
									//If this child node is Category
									if (CategoryNode != null && CategoryNode.Name.ToLower() == MessageClass.Attachment.TAG_NAME.ToLower())
									{
										//Check the required attributes of Category Node
										if (CategoryNode.Attributes[MessageClass.Attachment.DISPLAY_NAME] != null && CategoryNode.Attributes[MessageClass.Attachment.ICON] != null)
										{
											//Read the value of attribute DisplayName for Category Name
											CategoryName = CategoryNode.Attributes[MessageClass.Attachment.DISPLAY_NAME].Value;
											//Read the value of attribute Icon for Category Icon
											CategoryIcon = CategoryNode.Attributes[MessageClass.Attachment.ICON].Value;
											// The category type is read here only to decide below
											// whether the merged extensions are the image
											// extension list.
											strCategoryType = CategoryNode.Attributes[MessageClass.Attachment.CATEGORY_TYPE].Value;
											Extensions = new ArrayList();
											//If the Category node has Child Nodes then it might also contain sub category
											if (CategoryNode.HasChildNodes)
											{
												// Subcategories go into a temporary dictionary first
												// so that the parent entry can be added ahead of
												// them. The merge helper copies only into a
												// destination that is not empty.
												m_dictTempCategoryAndTheirExtensions = new Dictionary<string, CategoryDetails>();

												bool bIsThereAnySubCategory = false;
												//Iterate through its child nodes
												foreach (XmlNode CategoryChildNode in CategoryNode.ChildNodes)
												{
													//If the current child node is SubCategory then read da-ta inside.
													if (CategoryChildNode.Name == MessageClass.Attachment.SUB_CATEGORY)
													{
														//Found that there are sub categories also specified for current category
														bIsThereAnySubCategory = true;
														
														// If the subcategory lacks its display name or icon
														// attribute, DisplayName comes back null, so the Add
														// below throws. That whole category is then logged
														// by the per-category catch and left out of the
														// dictionary.
														GetSubCategoryDetails(CategoryChildNode, out DisplayName, out SubCategoryIcon, out SubCategoryExtensions);

														objCategoryDetails = new CategoryDetails();
														objCategoryDetails.Extension = SubCategoryExtensions;
														objCategoryDetails.Name = DisplayName;
														objCategoryDetails.ParentCategoryName = CategoryName;
														
														// Keys are display names, so the same name used
														// twice anywhere in the file throws on Add. Such a
														// category ends up only partly loaded, because icons
														// added before the failure stay in the icon table.
														m_dictTempCategoryAndTheirExtensions.Add(DisplayName, objCategoryDetails);
														
														//Add extensions to parent category extensions
														MergeArrayList(Extensions, SubCategoryExtensions);
														//Add Icon Image of this Sub category to Image List
														AddAttachmentCategoryAndIcon(DisplayName, SubCategoryIcon);
													}
												}
												//If Any Sub Category is present then add the parent category and merge the sub categories
												if (bIsThereAnySubCategory)
												{
													// Only a category whose type attribute is "image" in
													// any casing, and which produced at least one
													// extension, feeds the manager's image extension
													// list.
													if (!string.IsNullOrEmpty(strCategoryType) && strCategoryType.ToLower() == "image" && Extensions != null && Extensions.Count > 0 && m_objManager != null)
													{
														// A clone is stored so that the manager holds its
														// own list, separate from the one kept in the
														// category details.
														m_objManager.ImageExtensionList = (ArrayList) Extensions.Clone();
													}

													objCategoryDetails = new CategoryDetails();
													objCategoryDetails.Extension = Extensions;
													objCategoryDetails.Name = CategoryName;
													objCategoryDetails.ParentCategoryName = null;
													
													m_dictCategoryAndTheirExtensions.Add(CategoryName, objCategoryDetails);

													//Merge the dictionaries here
													AddRowsFromSourceDictionaryToDestinationDictionary(m_dictTempCategoryAndTheirExtensions, ref m_dictCategoryAndTheirExtensions); 
													//Free Temp Dictionary
													m_dictTempCategoryAndTheirExtensions = null;
													// The parent's icon row is added after all its
													// subcategory icons, so icon table rows appear in
													// the order subcategories first, then parent.
													AddAttachmentCategoryAndIcon(CategoryName, CategoryIcon);
												}
												else
												{
													// A category whose children contain no SubCategory
													// elements is handled like a flat category and reads
													// Extension children directly from its own node.
													AddCategoryExtensionsAndIcon(CategoryNode, CategoryName, CategoryIcon);
												}
											}
											else
											{
												AddCategoryExtensionsAndIcon(CategoryNode, CategoryName, CategoryIcon);
											}
										}
									}
								}
								catch (Exception objException)
								{
									m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "foreach", objException);
								}
							}
						}
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
			}
			finally
			{
				DecryptedXmlFile = null;
				CategoryName = null;
				CategoryIcon = null;
				Extensions = null;
				objFileProtection = null;
				objCategoryDetails = null;
				objXmlDocument = null;
				vmListOfCategory = null;
			}
		}

		/// <summary>
		/// Stores a flat category, one with no parent, with the extensions read from the node's
		/// direct children, and then adds its icon row. A duplicate category name makes the
		/// dictionary Add throw before the icon row is added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddCategoryExtensionsAndIcon(XmlNode node, string CategoryName, string CategoryIcon)
		{
			ArrayList Extensions = null;
			try
			{
				Extensions = GetExtensionsOfNode(node);
				
				CategoryDetails objCategoryDetails = new CategoryDetails();
				objCategoryDetails.Extension = Extensions;
				objCategoryDetails.Name = CategoryName;
				objCategoryDetails.ParentCategoryName = null;

				m_dictCategoryAndTheirExtensions.Add(CategoryName, objCategoryDetails);

				AddAttachmentCategoryAndIcon(CategoryName, CategoryIcon);
			}
			catch(Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "AddCategoryExtensionsAndIcon", objException);
			}
		}

		/// <summary>
		/// Copies every source entry into the destination, but only when the destination already
		/// holds at least one entry. A null source is treated as empty. A key already in the
		/// destination makes Add throw, and the entries copied before it stay in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddRowsFromSourceDictionaryToDestinationDictionary(Dictionary<string, CategoryDetails> SourceDict, ref Dictionary<string, CategoryDetails> DestinationDict)
		{
			try
			{
				//Initialize the SourceDictionary if it is null
				if (SourceDict == null)
				{
					SourceDict = new Dictionary<string, CategoryDetails>();
				}

				//If destination dictionary is not null and have atleast 1 item
				if (DestinationDict != null && DestinationDict.Count > 0)
				{
					//Iterate Source dictionary items
					foreach (KeyValuePair<string, CategoryDetails> kvp in SourceDict)
					{
						//Add Source Dictionary item to Destination Dictionary
						DestinationDict.Add(kvp.Key, kvp.Value);
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "AddRowsFromSourceDictionaryToDestinationDictionary", objException);
			}
		}

		/// <summary>
		/// Appends to the first list each item of the second list that the first does not already
		/// contain, so the caller's list is changed in place. The filter checks membership in the
		/// target as it was before this call, so duplicates inside the second list itself are not
		/// removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MergeArrayList(ArrayList ArrayListInWhichToMerge, ArrayList ArrayListToMergeFrom)
		{
			try
			{
				//If ArrayListInWhichToMerge is null then initialise it
				if (ArrayListInWhichToMerge == null)
				{
					ArrayListInWhichToMerge = new ArrayList();
				}

				//If ArrayListToMergeFrom is not null and have atleast 1 item.Then merge it
				if (ArrayListToMergeFrom != null && ArrayListToMergeFrom.Count > 0)
				{
					// ToList forces the filtered items to be collected before AddRange starts, so
					// the target is not changed while the filter still reads it.
					ArrayListInWhichToMerge.AddRange(ArrayListToMergeFrom.ToArray().Where(s => !ArrayListInWhichToMerge.Contains(s)).ToList());
				}
			}
			catch(Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "MergeArrayList", objException);
			}
		}

		/// <summary>
		/// Reads the display name, icon file name and extension list of one SubCategory node.
		/// Missing attributes or a node without children are logged, and the matching out values
		/// are left null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetSubCategoryDetails(XmlNode SubCategoryNode, out string DisplayName, out string Icon, out ArrayList Extensions)
		{
			//Initialise out parameters to some values because it is must
			DisplayName = null; Icon = null; Extensions = null;

			try
			{
				//If XmlNode is not null
				if (SubCategoryNode != null)
				{
					if (SubCategoryNode.Attributes[MessageClass.Attachment.DISPLAY_NAME] != null && SubCategoryNode.Attributes[MessageClass.Attachment.ICON] != null)
					{
						DisplayName = SubCategoryNode.Attributes[MessageClass.Attachment.DISPLAY_NAME].Value;
						Icon = SubCategoryNode.Attributes[MessageClass.Attachment.ICON].Value;

						if (SubCategoryNode.HasChildNodes)
						{
							Extensions = GetExtensionsOfNode(SubCategoryNode);
						}
						else
						{
							m_objLogFile.LogError(CLASS_NAME, "GetSubCategoryDetails", "Unable to find Child node '" + MessageClass.Attachment.Extension + "' of node '" + MessageClass.Attachment.SUB_CATEGORY + "' in xml file.");
						}
					}
					else
					{
						m_objLogFile.LogError(CLASS_NAME, "GetSubCategoryDetails", "Unable to find attributes " + MessageClass.Attachment.DISPLAY_NAME + " and " + MessageClass.Attachment.ICON + " for node " + MessageClass.Attachment.SUB_CATEGORY + " in xml file.");
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetSubCategoryDetails", objException);
			}
		}

		/// <summary>
		/// Passes the PST folder name through to the main manager. A null manager causes an
		/// exception that is only logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetPSTFolderNamePropertyOfManager(string PstFolderName)
		{
			try 
			{
				m_objManager.PSTFolderName = PstFolderName;
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "SetPSTFolderNamePropertyOfManager", objException);
			}
		}

		//Get all the extensions present in the child nodes of the specified XmlNode
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ArrayList GetExtensionsOfNode(XmlNode node)
		{
			ArrayList Extensions = new ArrayList();
			try
			{
				//If node has child nodes
				if (node.HasChildNodes)
				{
					//Iterate child nodes and read extensions
					foreach (XmlNode innerNode in node.ChildNodes)
					{
						//If child node is extension
						if (innerNode.Name == MessageClass.Attachment.Extension && !Extensions.Contains(innerNode.InnerText))
						{
							// An Extension element with empty text is logged and skipped instead
							// of adding an empty extension.
							if (!string.IsNullOrEmpty(innerNode.InnerText))
							{
								//Add the extension in Extensions arraylist
								Extensions.Add(innerNode.InnerText.ToLower());
							}
							else
							{
								m_objLogFile.LogError(CLASS_NAME, "GetExtensionsOfNode", "Node extension is specified.");
							}
						}
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetExtensionsOfNode", objException);
			}

			return Extensions;
		}

		/// <summary>
		/// Adds the fixed set of mail grid columns to the given table, or to a new one when null is
		/// passed, and returns it. Passing a table that already has any of these columns makes Add
		/// throw, and the table comes back with only the columns added before that point.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DataTable GetBlankMailsDataTable(DataTable p_dtMails, bool IsEvidenceList)
		{
			try
			{
				//Passed datatable is null.Then create and add coulms to it
				if (p_dtMails == null)
				{
					p_dtMails = new DataTable();
				}
				//Add Column for Marking checkbox
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.SELECT_ALL, typeof(bool));
				//Add Column for isAttachment marking
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ISATTACHMENT, typeof(bool));
				// Each flag column is followed by a byte array column. The code only ever stores
				// values of those two types in them.
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ATTACHMENT, typeof(byte[]));

				//Add Column for isDuplicate marking
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ISDUPLICATE, typeof(bool));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.DUPLICATE, typeof(byte[]));

				//Add Column for isPrivilege marking
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ISPRIVILEGE, typeof(bool));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.PRIVILEGE, typeof(byte[]));

				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.SUBJECT, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.FROM, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.TO, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.SENT_DT, typeof(DateTime));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED_DT, typeof(DateTime));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.SIZE, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.MD5, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.REVIEW_STATUS, typeof(string));
				//Hidden columns are defined below
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.COMMENTS, typeof(string));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, typeof(string));

				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ISUNREAD, typeof(bool));
				p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.ISDELETED, typeof(bool));
                p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT, typeof(string));
                p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.FILEPATH, typeof(string));
                p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.FOLDERPATH, typeof(string));
                p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, typeof(DateTime));

			    //Add Importance for evidence listing
				if (IsEvidenceList)
				{
					// The importance column is added only for evidence lists and sits between the
					// conversation columns and the sent and received columns, so code that reads
					// columns by position must allow for both layouts.
					p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.IMPORTANCE, typeof(string));
				}
			    p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.SENT, typeof(DateTime));
			    p_dtMails.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED, typeof(DateTime));
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetBlankMailsDataTable", objException);
			}

			return p_dtMails;
		}

		/// <summary>
		/// Returns true as soon as the string contains a double quote, a less-than sign or a
		/// greater-than sign. Null or empty input returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool CheckIfInvalidCharsArePresent(string str)
		{
			bool bInvalidCharsPresent = false;
			string[] arrInvalidChars = new string[] { "\"", "<", ">" };
			try
			{
				if (!string.IsNullOrEmpty(str))
				{
					for (int iArrayIndex = 0; iArrayIndex < arrInvalidChars.Length; iArrayIndex++)
					{
						if (arrInvalidChars[iArrayIndex] != null)
						{
							string strOutput = Convert.ToString(arrInvalidChars[iArrayIndex]);
							if (str.Contains(strOutput))
							{
								bInvalidCharsPresent = true;
								break;
							}
						}
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "CheckIfInvalidCharsArePresent", objException);
			}
			return bInvalidCharsPresent;
		}

		/// <summary>
		/// Runs Explorer with the /Select switch so that it opens the parent folder and highlights
		/// the given item. The path is wrapped in quotes so that spaces in it are kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void OpenSpecifiedPathInExplorer(string Path)
		{
			try
			{
				string strPath = Path;
				string strArguments = string.Format("/Select, \"{0}\"", strPath);
				ProcessStartInfo objStartInfo = new ProcessStartInfo("Explorer.exe", strArguments);
				objStartInfo.CreateNoWindow = true;
				objStartInfo.ErrorDialog = true;
				objStartInfo.WindowStyle = ProcessWindowStyle.Maximized;
				Process.Start(objStartInfo);
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "OpenSpecifiedPathInExplorer", objException);
			}
		}

		/// <summary>
		/// Rebinds a virtual-mode grid and marshals the call onto the UI thread when needed. The
		/// BindDataTable delegate makes Invoke call this same method again on the owning thread,
		/// where InvokeRequired is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void BindDataTableToDataGridView(SysFramework.Tools.SysDataGridView.SysDataGridView p_DataGridView, DataTable dataTableToBind)
		{
			try
			{
				if (p_DataGridView.InvokeRequired)
				{
					p_DataGridView.Invoke(new BindDataTable(BindDataTableToDataGridView), new object[] { p_DataGridView, dataTableToBind });
				}
				else
				{
					// The old data source is cleared and the grid repainted before the new table
					// is attached, so stale rows are not shown while the virtual source changes.
					p_DataGridView.DataSource = null;
					p_DataGridView.Update();
					p_DataGridView.Refresh();
					p_DataGridView.SetVirtualDataSource(dataTableToBind);
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "BindDataTableToDataGridView", objException);
			}
		}

		/// <summary>
		/// Kills every running process with the given name, which is passed without its file
		/// extension. Because the try block wraps the whole loop, the first process that cannot be
		/// killed stops the rest and only that error is logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void KillProcessByName(string p_strProcessName)
		{
			string METHOD_NAME = "KillProcessByName()";
			try
			{
				foreach (Process objProcess in Process.GetProcessesByName(p_strProcessName))
				{
					objProcess.Kill();
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
			}
		}

		/// <summary>
		/// Replaces the row's whole default cell style with a new one that only sets a font. The
		/// style argument replaces the base font's style flags instead of adding to them, and any
		/// other default style settings on the row are dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ChangeDataGridViewRowDefaultCellStyle(DataGridViewRow row, Font font, FontStyle objFontstyle)
		{
			try
			{
				DataGridViewCellStyle objCellStyle = new DataGridViewCellStyle();
				objCellStyle.Font = new Font(font, objFontstyle);
				row.DefaultCellStyle = objCellStyle;
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "ChangeDataGridViewRowDefaultCellStyle", objException);
			}
		}

		/// <summary>
		/// Appends one row to the category icon table, with the name lower-cased for
		/// case-insensitive lookups and the icon resolved under the executable's Images folder. For
		/// example, "Attachment.png" becomes "&lt;exe folder&gt;\Images\Attachment.png". The third
		/// value, the image index, stays null until the icons are added to an image list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AddAttachmentCategoryAndIcon(string Category, string Icon)
		{
			try
			{
				object[] arrRowValues = new object[3];
				arrRowValues[0] = Category.ToLower();
				arrRowValues[1] = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\" + Icon;
				m_dtCategoryAndIcon.Rows.Add(arrRowValues);
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "LoadAttachmentCategoryAndIcon", objException);
			}
		}

		/// <summary>
		/// Adds one icon row per Type element that has both a Name and an Icon attribute, in the
		/// same table used for attachment categories. Elements missing either attribute are skipped
		/// without logging. A missing file or a file with no Type elements is thrown and then
		/// logged here, so nothing is added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LoadSupportedSourceTypesAndIcon(string SupportedSourceTypesAndIconXmlFilePath)
		{
			try
			{
				if (File.Exists(SupportedSourceTypesAndIconXmlFilePath))
				{
					FileProtection objFileProtection = new FileProtection();
					string DecryptedXmlFile = objFileProtection.DecryptXMLFile(SupportedSourceTypesAndIconXmlFilePath);
					if (!string.IsNullOrEmpty(DecryptedXmlFile))
					{
						XmlDocument objXmlDocument = new XmlDocument();
						objXmlDocument.LoadXml(DecryptedXmlFile);
						XmlNodeList vmListOfTypes = objXmlDocument.GetElementsByTagName("Type");
						if (vmListOfTypes == null || vmListOfTypes.Count == 0)
						{
							throw new Exception("Tag Type could not be found in SupportedSourceTypesAndIconXmlFile");
						}
						foreach (XmlNode TypeNode in vmListOfTypes)
						{
							try
							{
								if (TypeNode.Attributes["Name"] != null && TypeNode.Attributes["Icon"] != null)
								{
									object[] arrRowValues = new object[3];
									arrRowValues[0] = Convert.ToString(TypeNode.Attributes["Name"].Value).ToLower();
									arrRowValues[1] = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\" + Convert.ToString(TypeNode.Attributes["Icon"].Value);
									m_dtCategoryAndIcon.Rows.Add(arrRowValues);
								}
							}
							catch (Exception objException)
							{
								m_objLogFile.LogError(CLASS_NAME, "LoadSupportedSourceTypesAndIcon", "foreach", objException);
							}
						}
					}
				}
				else
				{
					throw new Exception("Attachment category and icon file could not be found at location '" + SupportedSourceTypesAndIconXmlFilePath + "'");
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "LoadSupportedSourceTypesAndIcon", objException);
			}
		}

		/// <summary>
		/// Works like the source type loader but reads the destination types file. Its rows go into
		/// the same shared icon table, so names that match a source type or category produce extra
		/// rows with the same key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LoadSupportedDestinationTypesAndIcon(string SupportedDestinationTypesAndIconXmlFilePath)
		{
			try
			{
				if (File.Exists(SupportedDestinationTypesAndIconXmlFilePath))
				{
					FileProtection objFileProtection = new FileProtection();
					string DecryptedXmlFile = objFileProtection.DecryptXMLFile(SupportedDestinationTypesAndIconXmlFilePath);
					if (!string.IsNullOrEmpty(DecryptedXmlFile))
					{
						XmlDocument objXmlDocument = new XmlDocument();
						objXmlDocument.LoadXml(DecryptedXmlFile);
						XmlNodeList vmListOfTypes = objXmlDocument.GetElementsByTagName("Type");
						if (vmListOfTypes == null || vmListOfTypes.Count == 0)
						{
							throw new Exception("Tag Type could not be found in SupportedDestinationTypesAndIconXmlFile");
						}
						foreach (XmlNode TypeNode in vmListOfTypes)
						{
							try
							{
								if (TypeNode.Attributes["Name"] != null && TypeNode.Attributes["Icon"] != null)
								{
									object[] arrRowValues = new object[3];
									arrRowValues[0] = Convert.ToString(TypeNode.Attributes["Name"].Value).ToLower();
									arrRowValues[1] = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\" + Convert.ToString(TypeNode.Attributes["Icon"].Value);
									m_dtCategoryAndIcon.Rows.Add(arrRowValues);
								}
							}
							catch (Exception objException)
							{
								m_objLogFile.LogError(CLASS_NAME, "LoadSupportedDestinationTypesAndIcon", "foreach", objException);
							}
						}
					}
				}
				else
				{
					throw new Exception("Writers and their icons file could not be found at location '" + SupportedDestinationTypesAndIconXmlFilePath + "'");
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "LoadSupportedDestinationTypesAndIcon", objException);
			}
		}

		/// <summary>
		/// Loads each icon file in the shared table into the image list, keyed by the lower-cased
		/// category, and writes its index back into the row as a string. The counter starts at
		/// Count minus one and is increased before each write, so with 14 images already present
		/// the first new icon gets index 14.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AddCategoryImagesToImageList(ref ImageList p_objImageList)
		{
			int iImageIndex = 0;
			try
			{
				iImageIndex = p_objImageList.Images.Count - 1;
				string strCategory, strIconPath;
				Image objImage;
				foreach (DataRow dr in m_dtCategoryAndIcon.Rows)
				{
					try
					{
						strCategory = Convert.ToString(dr["Category"]);
						strIconPath = Convert.ToString(dr["IconPath"]);
						objImage = Image.FromFile(strIconPath);
						p_objImageList.Images.Add(strCategory.ToLower(), objImage);
						// The counter only moves forward after a successful Add, so a missing or
						// unreadable icon file leaves that row's index unset and does not shift
						// the indexes of later rows.
						iImageIndex++;
						dr["ImageIndex"] = Convert.ToString(iImageIndex);
					}
					catch (Exception objException)
					{
						m_objLogFile.LogError(CLASS_NAME, "AddCategoryImagesToImageList", "for", objException);
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "AddCategoryImagesToImageList", objException);
			}
		}

		/// <summary>
		/// Returns null, not an empty array, when the table is null or has no rows. The condition
		/// uses DataTable.Select filter syntax, and an invalid filter is logged and also gives
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DataRow[] GetRowsFromDataTable(DataTable dataTable, string WhereCondition)
		{
			DataRow[] arrRows = null;
			try
			{
				if (dataTable != null && dataTable.Rows.Count > 0)
				{
					arrRows = dataTable.Select(WhereCondition);
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetRowsFromDataTable", objException);
			}
			finally
			{
				dataTable = null;
				WhereCondition = null;
			}

			return arrRows;
		}

		/// <summary>
		/// Stores the reference to the caller's image list and does not copy it, so later changes
		/// to that list are seen by every list view that uses it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void CopyImageList(ImageList imgageListToCopy)
		{
			try
			{
				m_ImageList = imgageListToCopy;
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "CopyImageList", objException);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImageList GetCategoryIconsImageList()
		{
			return m_ImageList;
		}

		/// <summary>
		/// Adds one list view item per ReaderDetails entry that has a name, using the stored image
		/// list for icons. The stored list must already be set through CopyImageList, and the view
		/// must already have at least one column, whose width is stretched to the control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void FillListViewWithSupportedTypes(ref ListView p_objListView, ArrayList p_ListOfSupportedTypes)
		{
			try
			{
				p_objListView.View = View.Details;
				p_objListView.SmallImageList = m_ImageList;
				p_objListView.Columns[0].Width = p_objListView.Width;
				for (int iIndex = 0; iIndex < p_ListOfSupportedTypes.Count; iIndex++)
				{
					try
					{
						if (p_ListOfSupportedTypes[iIndex] != null)
						{
							MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails = (MailExaminerManager.MailExaminerManager.ReaderDetails)p_ListOfSupportedTypes[iIndex];
							if (objReaderDetails != null && !string.IsNullOrEmpty(objReaderDetails.Name))
							{
								ListViewItem objListViewItem = new ListViewItem();
								// Only readers whose type is the enum's default value show their
								// extensions next to the name. The item Name matches the Text, so
								// lookups by key use the same combined string.
								if (objReaderDetails.readerType.Equals(default(MailExaminerManager.MailExaminerManager.ReaderType)))
								{
									if (!string.IsNullOrEmpty(objReaderDetails.Extensions))
									{
										objListViewItem.Text = objReaderDetails.Name + " (" + objReaderDetails.Extensions + " )";
										objListViewItem.Name = objReaderDetails.Name + " (" + objReaderDetails.Extensions + " )";
									}
									else
									{
										objListViewItem.Text = objReaderDetails.Name;
										objListViewItem.Name = objReaderDetails.Name;
									}
								}
								else
								{
									objListViewItem.Text = objReaderDetails.Name;
									objListViewItem.Name = objReaderDetails.Name;
								}
								objListViewItem.ImageIndex = GetCategoryIconImageIndex(objReaderDetails.Name);
								objListViewItem.Tag = objReaderDetails;
								p_objListView.Items.Add(objListViewItem);
								// The extension string is used as one key, so the first reader
								// listed for a given extension string keeps the mapping and later
								// ones are ignored.
								if (!string.IsNullOrEmpty(objReaderDetails.Extensions) && !m_ExtensionAndReaderName.ContainsKey(objReaderDetails.Extensions))
								{
									m_ExtensionAndReaderName.Add(objReaderDetails.Extensions, objReaderDetails.Name);
								}
							}
						}
					}
					catch (Exception objException)
					{
						m_objLogFile.LogError(CLASS_NAME, "FillListViewWithSupportedTypes", "for", objException);
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "FillListViewWithSupportedTypes", objException);
			}
		}

		/// <summary>
		/// Sets the quick and advance flags from a comma-separated list, matched without regard to
		/// case. For example, ",Quick,Advance," is trimmed to "Quick,Advance", splits into two
		/// entries and sets both flags. Unknown entries are ignored, and null or empty input
		/// returns the object with neither flag set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MessageClass.ReaderSupportedScanModes GetReaderSupportedScanModesObject(string CommaSeperatedScanModes)
		{
			MessageClass.ReaderSupportedScanModes objScanModes = new MessageClass.ReaderSupportedScanModes();
			try
			{
				if (!string.IsNullOrEmpty(CommaSeperatedScanModes))
				{
					CommaSeperatedScanModes = CommaSeperatedScanModes.Trim(',');
					CommaSeperatedScanModes = CommaSeperatedScanModes.Trim();
					// Only the outer ends of the whole string are trimmed, so an entry such as "
					// Advance" that has a space after its comma does not match.
					string[] arrScanModes = CommaSeperatedScanModes.Split(',');
					if (arrScanModes != null && arrScanModes.Length > 0)
					{
						for (int iIndex = 0; iIndex < arrScanModes.Length; iIndex++)
						{
							try
							{
								if (!string.IsNullOrEmpty(arrScanModes[iIndex]))
								{
									if (MessageClass.ScanType.Advance.ToString().ToLower() == arrScanModes[iIndex].ToLower())
									{
										objScanModes.AdvanceScan = true;
									}
									else if (MessageClass.ScanType.Quick.ToString().ToLower() == arrScanModes[iIndex].ToLower())
									{
										objScanModes.QuickScan = true;
									}
								}
							}
							catch (Exception objException)
							{
								m_objLogFile.LogError(CLASS_NAME, "GetSupportedScanModes", "for", objException);
							}
						}
					}
				}
			}
			catch (Exception objException)
			{
				m_objLogFile.LogError(CLASS_NAME, "GetSupportedScanModes", objException);
			}
			return objScanModes;
		}

		#endregion Functionality

	#endregion Functions
	}
}
