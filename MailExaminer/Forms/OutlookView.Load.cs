/*
 * Builds the folder, contact and search trees as folders are reported, moves tree updates onto the
 * UI thread, and does the form's start-up work. On load it writes service helper batch files next
 * to the executable, starts the background services, copies app settings into MessageClass static
 * fields, loads the source and destination type lists and their icons, and builds the mail grid.
 * On shown it closes the splash, shows the demo notice when it applies, and opens the startup case
 * dialog. Each folder node's Tag is a TagValue that wraps a NodeDetails; its Tag holds the Folder
 * and its FileMD5 identifies the source file. Most methods catch their own exceptions and log them
 * with CLASS_NAME and the method name instead of rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using TORTEZA.SysMessagingItems;
using MailExaminer.Classes;
using static MailExaminer.Classes.BusinessLogic;
using MailExaminer.UserControls;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysLicensGeneration;
using SeltaLio;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        #region Public Methods

        /// <summary>
        /// Handles a found folder by building a tree node for it under its mailbox node in
        /// trvFolder, plus a second node in trv_Contact when it is a contact folder. A null
        /// parameter or null FolderObj is ignored without logging. Any exception along the ID chain
        /// is logged, not thrown, so one bad folder does not end the calling scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_FolderFound(MailExaminer.Classes.FolderFoundEventParams p_objFolderParam)
        {
            string strFunctionName = "m_objBusinessLogic_FolderFound";
            string strFolderUniqueID = string.Empty;
            string strMailBoxUniqueID = string.Empty;
            string strSourceType = string.Empty;
            Folder folderobj = null;
            FolderID FldID = null;
            MailboxID mailID = null;

            try
            {
                if (p_objFolderParam != null && p_objFolderParam.FolderObj != null)
                {
                    folderobj = p_objFolderParam.FolderObj;

                    FldID = folderobj.m_objFolderID;
                    mailID = FldID.m_objMailboxId;

                    strFolderUniqueID = FldID.GetUniqueFolderID();
                    // The MD5 looked up from the mailbox's reader GUID goes into
                    // NodeDetails.FileMD5, so the node can be matched to its source file later.
                    strMailBoxUniqueID = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(mailID.m_strReaderID);
                    m_objBusinessLogic.GetSourceFilePathFromReaderGUID(mailID.m_strReaderID);

                    // m_objMailBoxNode is a form field and is overwritten on every event; the
                    // mailbox node is found by the mailbox's unique ID.
                    m_objMailBoxNode = m_objBusinessLogic.FindTreeNodeByPath(trvFolder, folderobj.m_objFolderID.m_objMailboxId.GetUniqueID(), true);
                    // The folder is cached under its FolderID before its node is created and
                    // added.
                    m_objBusinessLogic.CacheFolderIDAndFolderPath(folderobj.m_objFolderID, folderobj);

                    NodeDetails nodeDetails = new NodeDetails();
                    nodeDetails.FileMD5 = strMailBoxUniqueID;
                    nodeDetails.Tag = folderobj;
                    TreeNode objMailTreeChildFolderNode = new TreeNode();
                    TreeNode objContactTreeChildFolderNode = new TreeNode();

                    // The node's Name is the unique folder ID, so each node has a key that does
                    // not depend on its display text.
                    objMailTreeChildFolderNode.Name = strFolderUniqueID;
                    objMailTreeChildFolderNode.Text = folderobj.m_strFolderName;

                    // A folder with items shows its formatted count, e.g. "Inbox" with 1234 items
                    // becomes "Inbox (" + GetNumberInFormat(1234) + ")"; with zero items only the
                    // name shows.
                    if (p_objFolderParam.FolderItemCount != 0)
                    {
                        objMailTreeChildFolderNode.Text = folderobj.m_strFolderName + " (" + m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(p_objFolderParam.FolderItemCount)) + ")";
                    }
                    else
                    {
                        objMailTreeChildFolderNode.Text = folderobj.m_strFolderName;
                    }
                    // Both flags are set on every path, with or without a count.
                    nodeDetails.isCountShown = true;
                    nodeDetails.isFolderScanned = true;
                    int nImageIndex = m_objBusinessLogic.GetImageIndex(folderobj, true);

                    // This single TagValue is also given to the contact node below, so both trees
                    // share one NodeDetails and Folder.
                    TagValue FolderNodeTag = new TagValue();
                    FolderNodeTag.Tag = nodeDetails;
                    objMailTreeChildFolderNode.Tag = FolderNodeTag;
                    objMailTreeChildFolderNode.ImageIndex = nImageIndex;
                    objMailTreeChildFolderNode.SelectedImageIndex = 10;
                    // Placement uses the mailbox ID, folder ID and parent folder ID, so the node
                    // is put under its parent folder within the mailbox node found above.
                    m_objBusinessLogic.addNodeToTreeView(trvFolder, m_objMailBoxNode, mailID.m_strMailboxID, FldID.m_strFolderID, folderobj.m_parentFolderID, objMailTreeChildFolderNode, MailExaminer.Classes.MessageClass.TreeViewType.Mails);

                    // Contact folders also appear in the contacts tree as well as the mail tree.
                    if (folderobj.m_FolderType == FolderType.Contacts)
                    {
                        objContactTreeChildFolderNode.Text = folderobj.m_strFolderName;
                        objContactTreeChildFolderNode.Tag = FolderNodeTag;
                        // The contact node starts in gray text. It takes the tree's normal colour
                        // only during deserialization or an advance scan.
                        objContactTreeChildFolderNode.ForeColor = SystemColors.GrayText;
                        // During deserialization the image comes from GetImageIndex with true, as
                        // for the mail node; otherwise it comes from the false variant.
                        if (MessageClass.IsDeserializationInProgress)
                        {
                            nImageIndex = m_objBusinessLogic.GetImageIndex(folderobj, true);
                            objContactTreeChildFolderNode.ForeColor = trv_Contact.ForeColor;
                        }
                        else
                        {
                            nImageIndex = m_objBusinessLogic.GetImageIndex(folderobj, false);
                        }
                        objContactTreeChildFolderNode.ImageIndex = nImageIndex;
                        objContactTreeChildFolderNode.SelectedImageIndex = nImageIndex;

                        // This check runs after the deserialization branch, so in an advance scan
                        // its colour and image replace whatever that branch chose.
                        if (MessageClass.objSelectedScanType == MessageClass.ScanType.Advance)
                        {
                            objContactTreeChildFolderNode.ForeColor = trv_Contact.ForeColor;
                            objContactTreeChildFolderNode.ImageIndex = 13;
                            objContactTreeChildFolderNode.SelectedImageIndex = 13;
                        }

                        // m_objContactMailBoxNode is not set in this method, so it has to be
                        // assigned before contact folders are reported.
                        m_objBusinessLogic.addNodeToTreeView(trv_Contact, m_objContactMailBoxNode, mailID.m_strMailboxID, FldID.m_strFolderID, folderobj.m_parentFolderID, objContactTreeChildFolderNode, MailExaminer.Classes.MessageClass.TreeViewType.Contacts);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, e);
            }
        }

        /// <summary>
        /// Adds a folder as a checked, MidnightBlue node under its mailbox node in trv_Search. The
        /// argument is typed object and cast to Folder; anything else throws InvalidCastException,
        /// which is caught and logged, and no node is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddFolderToSearchTreeView(object p_obj)
        {
            string strFunctionName = "AddFolderToSearchTreeView";
            string strFolderUniqueID = string.Empty;
            TreeNode objMailTreeChildFolderNode = new TreeNode();
            Folder p_Folder = null;
            FolderID p_FolderID = null;
            MailboxID p_MailID = null;

            try
            {
                p_Folder = (Folder)p_obj;

                // m_objSearchMailBoxNode is a form field and is overwritten on every call, like
                // the mail tree's mailbox node.
                m_objSearchMailBoxNode = m_objBusinessLogic.FindTreeNodeByPath(trv_Search, p_Folder.m_objFolderID.m_objMailboxId.GetUniqueID(), true);

                p_FolderID = p_Folder.m_objFolderID;
                p_MailID = p_FolderID.m_objMailboxId;

                strFolderUniqueID = p_FolderID.GetUniqueFolderID();
                int nImageIndex = 0;
                nImageIndex = m_objBusinessLogic.GetImageIndex(p_Folder, true);
                NodeDetails objNodeDetails = new NodeDetails();
                // FileMD5 comes from the reader GUID, the same way as for nodes in the folder
                // tree.
                objNodeDetails.FileMD5 = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(p_FolderID.m_objMailboxId.m_strReaderID);
                objNodeDetails.Tag = p_Folder;
                TagValue FolderNodeTag = new TagValue();
                FolderNodeTag.Tag = objNodeDetails;
                objMailTreeChildFolderNode.Tag = FolderNodeTag;

                objMailTreeChildFolderNode.Name = strFolderUniqueID;
                objMailTreeChildFolderNode.ForeColor = Color.MidnightBlue;
                objMailTreeChildFolderNode.Text = p_Folder.m_strFolderName;
                objMailTreeChildFolderNode.ImageIndex = m_objBusinessLogic.GetImageIndex(p_Folder, true);
                objMailTreeChildFolderNode.SelectedImageIndex = nImageIndex;
                // The new search folder starts checked.
                objMailTreeChildFolderNode.Checked = true;

                // Same placement call as for the mail tree, but into trv_Search under the search
                // mailbox node.
                m_objBusinessLogic.addNodeToTreeView(trv_Search, m_objSearchMailBoxNode, p_MailID.m_strMailboxID, p_FolderID.m_strFolderID, p_Folder.m_parentFolderID, objMailTreeChildFolderNode, MailExaminer.Classes.MessageClass.TreeViewType.Mails);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, e);
            }
        }

        /// <summary>
        /// Called from a worker thread, it re-invokes itself on the UI thread through the
        /// ExpandTreeNode delegate; Invoke blocks the caller until the expansion has run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExpandNode(TreeNode p_TreeNode)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ExpandTreeNode(ExpandNode), new object[] { p_TreeNode });
                }
                else
                {
                    // A node without children yet is left as it is: Mono would mark it expanded
                    // without BeforeExpand, so its lazy placeholder would show instead of its folders.
                    if (p_TreeNode != null && p_TreeNode.Nodes.Count > 0)
                    {
                        p_TreeNode.Expand();
                    }
                }

            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExpandNode", e);
            }
        }
        /// <summary>
        /// Adds childNode under parentNode on the UI thread, using the same re-invoke pattern as
        /// ExpandNode with the AddNode delegate; Invoke is synchronous, so the node exists once the
        /// call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNodeToTreeView(TreeNode parentNode, TreeNode childNode)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddNode(AddNodeToTreeView), new object[] { parentNode, childNode });
                }
                else
                {
                    // A null parent is logged with the child's Name instead of throwing, so the
                    // child is dropped.
                    if (parentNode != null)
                    {
                        parentNode.Nodes.Add(childNode);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "AddNodeToTreeView", childNode.Name + " present Node is null");
                    }
                }

            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddNodeToTreeView", e);
            }
        }

        /// <summary>
        /// Scales a 0-100 percentage into the range 0-80 using integer arithmetic. Multiplying
        /// before dividing keeps precision: 50 becomes 4000/100 = 40, and 99 becomes 7920/100 = 79
        /// after truncation. The result is written back through the ref parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetPercentageWRT80(ref int pPercentage)
        {
            try
            {

                pPercentage = (pPercentage * 80) / 100;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetPercentageWRT80", e);
            }
        }
        /// <summary>
        /// The font is reset to the attachments tree's own font before the text is replaced, so the
        /// node takes that font instead of keeping a node-specific one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAttchmentCount(TreeNode p_TreeNode, string p_NewText)
        {
            try
            {
                p_TreeNode.NodeFont = treeView_Attachments.Font;
                p_TreeNode.Text = p_NewText;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateAttchmentCount", e);
            }
        }

        /// <summary>
        /// Writes InstallServices.bat (isInstall true) or UninstallServices.bat (false) into a
        /// ServiceBatchFiles folder under the executable's directory. A file that already exists is
        /// left untouched, so a changed serviceNames list does not reach an existing batch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateBatchFilesForSearvice(string[] serviceNames, bool isInstall)
        {
            string strBatchFilePath = null;
            string strMainBatchText = null;
            string AssemblyPath = null;

            try
            {
                // Paths are built from the executing assembly's folder, not the working directory,
                // so the batch files always sit beside the program.
                AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                strBatchFilePath = AssemblyPath + @"\ServiceBatchFiles";

                // The folder is created if missing; CreateDirectory also creates any missing
                // parent folders.
                if (!Directory.Exists(strBatchFilePath))
                {
                    Directory.CreateDirectory(strBatchFilePath);
                }

                if (isInstall)
                {
                    strBatchFilePath = strBatchFilePath + @"\InstallServices.bat";
                    if (!File.Exists(strBatchFilePath))
                    {
                        // Each service adds two lines: a cd into the .NET Framework folder under
                        // %SystemRoot%, then InstallUtil with the service's full quoted path. For
                        // "A.exe" in C:\App the second line is InstallUtil.exe "C:\App\A.exe".
                        foreach (string serviceName in serviceNames)
                        {
                            // strMainBatchText starts null, and string concatenation treats null
                            // as empty, so the first service's text is not prefixed by anything.
                            strMainBatchText = strMainBatchText + @"cd %SystemRoot%\Microsoft.NET\Framework\v2.0.50727 " + "\r\n" +
                           @"InstallUtil.exe """ + AssemblyPath + @"\" + serviceName + @"""" + "\r\n";
                        }

                        File.WriteAllText(strBatchFilePath, strMainBatchText);
                    }
                }
                else
                {
                    strBatchFilePath = strBatchFilePath + @"\UninstallServices.bat";
                    if (!File.Exists(strBatchFilePath))
                    {
                        // Same two lines per service as the install file, with /u appended after
                        // the quoted path so InstallUtil uninstalls.
                        foreach (string serviceName in serviceNames)
                        {
                            strMainBatchText = strMainBatchText + @"cd %SystemRoot%\Microsoft.NET\Framework\v2.0.50727 " +
                          "\r\n" +
                              @"InstallUtil.exe """ + AssemblyPath + @"\" + serviceName + @""" /u" + "\r\n";
                        }

                        File.WriteAllText(strBatchFilePath, strMainBatchText);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateBatchFilesForSearvice", e);
            }

            strBatchFilePath = null;
            strMainBatchText = null;
            AssemblyPath = null;
        }

        /// <summary>
        /// Writes ServiceKill.bat into the same ServiceBatchFiles folder, with one "Taskkill /IM
        /// name /F" line per executable name. Like the install batches, it is written only when the
        /// file does not exist yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateTaskKillBatch(string[] ServiceNames)
        {
            string strBatchFilePath = null;
            string strMainBatchText = null;
            string AssemblyPath = null;

            try
            {
                AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                strBatchFilePath = AssemblyPath + @"\ServiceBatchFiles";

                if (!Directory.Exists(strBatchFilePath))
                {
                    Directory.CreateDirectory(strBatchFilePath);
                }


                strBatchFilePath = strBatchFilePath + @"\ServiceKill.bat";
                if (!File.Exists(strBatchFilePath))
                {
                    foreach (string serviceName in ServiceNames)
                    {
                        // The names are passed to Taskkill exactly as given, so they have to be
                        // process image names including .exe.
                        strMainBatchText = strMainBatchText + @"Taskkill /IM " + serviceName + " /F" + "\r\n";
                    }

                    File.WriteAllText(strBatchFilePath, strMainBatchText);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateTaskKillBatch", e);
            }

            strBatchFilePath = null;
            strMainBatchText = null;
            AssemblyPath = null;
        }

        /// <summary>
        /// Load handler for the form: writes the batch files and starts services first, then reads
        /// settings, sets up the window, tree image lists and the mail grid. Any exception stops
        /// the remaining steps and is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OutlookView_Load(object sender, EventArgs e)
        {
            string[] ServiceName = null;

            try
            {
                if (MailExaminer.Classes.MessageClass.ShowClientServer)
                {
                    toolStripCmBoxConnect.Visible = true;
                }
                else
                {
                    toolStripCmBoxConnect.Visible = false;
                }
                // The same four executable names are used for the install, uninstall and kill
                // batches.
                ServiceName = new string[] { "PrinoVexBatchIndexerEmail.exe", "PrinoVexNSFIndexerEmail.exe", "PrinoVexWatcherEmail.exe", "PrinoVexTextExtServiceHostEmail.exe" };
                CreateBatchFilesForSearvice(ServiceName, true);
                CreateBatchFilesForSearvice(ServiceName, false);

                CreateTaskKillBatch(ServiceName);
                // Only the batch service gets a restart batch.
                CreteServiceRestartBatch(MailExaminer.Classes.MessageClass.Batch_Service_Name);
                // Each Start_StopService call with true targets one named service. The cloud
                // service is skipped in mail conversion mode.
                MailExaminer.Classes.MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Batch_Service_Name);
                if (!MailExaminer.Classes.Features.IsMailConversionMode)
                {
                    MailExaminer.Classes.MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Cloud_Service_Name);
                }
                MailExaminer.Classes.MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.NSF_Service_Name);
                MailExaminer.Classes.MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Watcher_Service_Name);
                MailExaminer.Classes.MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.TextExtractor_Service_Name);

                // CheckNStartService runs on a new thread. Thread defaults to a foreground thread,
                // so it keeps the process alive until it returns.
                Thread checkServiceThread = new Thread(CheckNStartService);
                checkServiceThread.Start();

                // LogError with empty class and function names is used here only to write the
                // product name and version to the log.
                m_objLogFile.LogError("", "", MessageClass.str_ProductName + " " + MessageClass.str_ProductVersion);
                lblSelectedFileName.Text = "";

                lblTotalFilesCount.Font = new Font(lblTotalFilesCount.Font, FontStyle.Bold);
                // lblSelectedFile's bold font is built from lblTotalFilesCount's font; both fonts
                // are rebuilt again further down.
                lblSelectedFile.Font = new Font(lblTotalFilesCount.Font, FontStyle.Bold);

                MessageClass.ParentCategoryAndSubCategoriesLoaded = false;

                // The window covers the primary screen's working area, which excludes the taskbar.
                Size = Screen.PrimaryScreen.WorkingArea.Size;
                Location = Screen.PrimaryScreen.WorkingArea.Location;

                Text = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName + " " + MessageClass.str_ProductVersion;
                // TrimEnd then one backslash joins the parts with exactly one separator:
                // "C:\Data\" and "C:\Data" both give "C:\Data\" + file name.
                ApplyPreviouslySavedFont(MessageClass.str_AppDestPathWithoutCase.TrimEnd('\\') + "\\" + MessageClass.str_Serialized_FontFileName);

                ApplyPreviouslySavedLanguage(MessageClass.str_AppDestPathWithoutCase.TrimEnd('\\') + "\\" + MessageClass.str_Serialized_LanguageFileName);

                //Getting indexing setting for quickscan
                if (System.Configuration.ConfigurationManager.AppSettings["DoIndexingForQuickScan"] != null)
                {
                    // TryParse writes straight into the static field. A present but unparseable
                    // value such as "yes" sets it to false, while an absent key keeps the field's
                    // existing value.
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["DoIndexingForQuickScan"], out MessageClass.DoIndexing);
                }

                //Exposing Send for review via Shared Loc
                if (System.Configuration.ConfigurationManager.AppSettings["ShowSendForReviewViaSharedLoc"] != null)
                {
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowSendForReviewViaSharedLoc"], out MessageClass.ShowSendForReviewViaSharedLoc);
                }
                if (System.Configuration.ConfigurationManager.AppSettings["ShowContact"] != null)
                {
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowContact"], out MessageClass.ShowContacts);
                }
                if (System.Configuration.ConfigurationManager.AppSettings["ShowKeyword"] != null)
                {
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowKeyword"], out MessageClass.ShowKeyword);
                }
                if (System.Configuration.ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"] != null)
                {
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"], out MessageClass.PerformGlobalSearchOnSingleConcatenatedField);
                }
                if (System.Configuration.ConfigurationManager.AppSettings["TestBuild"] != null)
                {
                    bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["TestBuild"], out MessageClass.TestBuild);
                }

                // String settings are copied as they are when the key exists; absent keys leave
                // the existing MessageClass values.
                if (System.Configuration.ConfigurationManager.AppSettings["E01FolderName"] != null)
                {
                    MessageClass.E01FolderName = System.Configuration.ConfigurationManager.AppSettings["E01FolderName"];
                }
                if (System.Configuration.ConfigurationManager.AppSettings["PSTFolderName"] != null)
                {
                    MessageClass.PSTFolderName = System.Configuration.ConfigurationManager.AppSettings["PSTFolderName"];
                }

                if (MailExaminer.Classes.MessageClass.ShowSendForReviewViaSharedLoc && !MailExaminer.Classes.Features.IsMailConversionMode)
                {
                    ImportReviewtoolStripMenuItem.Visible = true;
                }
                else
                {
                    ImportReviewtoolStripMenuItem.Visible = false;
                }
                FillComboBoxConnection();

                // The mail panel is selected, and its name is recorded as the current context
                // string.
                exNavigationBar.SelectedPanel = exNavigationPanel_Mails;
                MailExaminer.Classes.MessageClass.m_strCurrentContext = "exNavigationPanel_Mails";

                toolStrip1.BackColor = Color.FromArgb(228, 237, 254);
                ImportReviewtoolStripMenuItem.Image = global::MailExaminer.Properties.Resources.import_review;
                toolStripProgressLoading.ForeColor = toolStrip1.BackColor;
                menuStrip1.BackColor = Color.FromArgb(191, 219, 255);

                splitContainer1.SplitterDistance = 260;

                // Creates the mail grid control and its empty bound table before the type lists
                // and images are loaded.
                MailListInitialisation();

                //Create Local Lookup for performance improvement
                m_objBusinessLogic.LoadFileExtensionsAndTheirCategory();

                //Load the readers and writers from XML
                m_objBusinessLogic.LoadSupportedSourceTypesAndIcon(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\ReadersAndTheirIcons.xml");
                // Both XML lists are read from an XML folder next to the executable.
                m_objBusinessLogic.LoadSupportedDestinationTypesAndIcon(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\WritersAndTheirIcons.xml");

                // The image list gets its category images first, then is bound to the attachments
                // tree and copied, so the bound tree and the copy both include those images.
                m_objBusinessLogic.AddCategoryImagesToImageList(ref imageListTreeView);
                m_objBusinessLogic.BindImageListToAttachmentsTreeView(treeView_Attachments, imageListTreeView);
                m_objBusinessLogic.CopyImageList(imageListTreeView);

                // Uses the PST folder name just read from settings, or its existing value if the
                // key was absent.
                m_objBusinessLogic.SetPSTFolderNamePropertyOfManager(MessageClass.PSTFolderName);

                GetMailSettingsFromConfigFile();

                // Search, View Evidence, Home and Logs items start hidden.
                MessageClass.ToolStrip_VisibleItems objToolStrip_VisibleItems = new MessageClass.ToolStrip_VisibleItems();
                objToolStrip_VisibleItems.Search = false;
                objToolStrip_VisibleItems.View_Evidence = false;
                objToolStrip_VisibleItems.Home = false;
                objToolStrip_VisibleItems.Logs = false;
                Show_Hide_ToolStrip_Options(objToolStrip_VisibleItems);

                // SetFeatures runs after the toolstrip visibility set above, so its feature flags
                // have the last word on the items it covers.
                SetFeatures();
                objToolStrip_VisibleItems = null;

                lblTotalFilesCount.Font = new Font(lblTotalFilesCount.Font, FontStyle.Bold);
                lblTotalFilesCount.ForeColor = Color.MidnightBlue;
                lblSelectedFile.Font = new Font(lblSelectedFile.Font, FontStyle.Bold);
                lblSelectedFile.ForeColor = Color.MidnightBlue;

                toolStripProgressLoading.Font = new Font(toolStripProgressLoading.Font, FontStyle.Bold);
                lblIndexingPercentage.Font = new Font(lblIndexingPercentage.Font, FontStyle.Bold);
                lblIndexingPercentage.ForeColor = Color.MidnightBlue;

                // The DLL path is joined with exactly one backslash, the same way as the font and
                // language file paths.
                m_objBusinessLogic.Registar_Dlls(MessageClass.str_DynamicDllsPath.TrimEnd('\\') + "\\" + MessageClass.str_kryptDllName);
                EnableOrDisableToolStripMenuItem(ImportReviewtoolStripMenuItem, false);

                label_UnreadMails.Font = new Font(label_UnreadMails.Font, FontStyle.Bold);

                // Starts from a blank E01 file details table.
                m_dtE01FileDetails = DataStore.GetE01FileDetailsBlankDT();

                // Register DSOFramer.dll if not registered
                m_objBusinessLogic.RegisterDsoFramerDllIfNotRegistered();

                //duplicate
                if (!MessageClass.CalculateDuplicate)
                {
                    pictureBox_duplicate.Visible = false;
                    label_dup.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OutlookView_Load", ex);
            }
        }

        /// <summary>
        /// Sets menu and toolbar visibility from the Features flags, inside
        /// SuspendLayout/ResumeLayout so the layout is recalculated once. Later assignments
        /// override earlier ones: toolStripCaseDirSetting ends hidden, and conversion mode hides
        /// the import and review items even when case creation is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFeatures()
        {
            try
            {
                this.SuspendLayout();
                toolStripButton_AddToEvidenceList.Visible = MailExaminer.Classes.Features.IsBookmarksView;
                toolSeparator_ViewEvidence.Visible = MailExaminer.Classes.Features.IsBookmarksView;
                tolStrButton_ViewEvidence.Visible = MailExaminer.Classes.Features.IsBookmarksView;
                tolStrButton_ViewEvidence.Visible = MailExaminer.Classes.Features.IsBookmarksView;

                toolSeparator_AddEvidence.Visible = MailExaminer.Classes.Features.IsBookmarksView;
                toolStripCaseDirSetting.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                newCaseToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                importCaseToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                openCaseToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                closeCaseToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                saveCaseToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                ImportReviewtoolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;

                openSmartReviewToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                toolStripCaseDirSetting.Visible = MailExaminer.Classes.Features.IsCaseCreation;
                // This last assignment decides, so the case directory setting item is always
                // hidden.
                toolStripCaseDirSetting.Visible = false;

                toolStripMailSettings.Visible = MailExaminer.Classes.Features.IsMailSettingView;
                toolStripButton_LogReport.Visible = MailExaminer.Classes.Features.IsLogsView;
                toolStripSeparator_Report.Visible = MailExaminer.Classes.Features.IsLogsView;
                toolStripButton_RemovePrivilege.Visible = MailExaminer.Classes.Features.IsPrivilagesView;
                toolSeparator_Privilege.Visible = MailExaminer.Classes.Features.IsPrivilagesView;
                toolStripButton_Privilege.Visible = MailExaminer.Classes.Features.IsPrivilagesView;
                toolSeparator_UnmarkPrivilege.Visible = MailExaminer.Classes.Features.IsPrivilagesView;

                // Placed after the case-creation assignments so that conversion mode hides these
                // three items whatever IsCaseCreation says.
                if (MailExaminer.Classes.Features.IsMailConversionMode)
                {
                    importCaseToolStripMenuItem.Visible = false;
                    ImportReviewtoolStripMenuItem.Visible = false;
                    openSmartReviewToolStripMenuItem.Visible = false;
                }
                languageToolStripMenuItem.Visible = MailExaminer.Classes.Features.IsMultipleLanguageSupport;
                this.ResumeLayout();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetFeatures", ex);
            }
        }

        /// <summary>
        /// Writes "&lt;name&gt;_Restart.bat" into ServiceBatchFiles, only if it is missing. The one
        /// name is used as both the process image base name and the service name: for "Svc" the
        /// file holds "Taskkill /IM Svc.exe /F" and then "Net start Svc".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreteServiceRestartBatch(string p_ServiceName)
        {
            string strBatchFilePath = null;
            string strMainBatchText = null;
            string AssemblyPath = null;

            try
            {
                AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                strBatchFilePath = AssemblyPath + @"\ServiceBatchFiles";

                if (!Directory.Exists(strBatchFilePath))
                {
                    Directory.CreateDirectory(strBatchFilePath);
                }

                strBatchFilePath = strBatchFilePath + @"\" + p_ServiceName + "_Restart.bat";
                if (!File.Exists(strBatchFilePath))
                {
                    strMainBatchText = strMainBatchText + @"Taskkill /IM " + p_ServiceName + ".exe /F" + "\r\n";
                    strMainBatchText = strMainBatchText + @"Net start " + p_ServiceName;

                    File.WriteAllText(strBatchFilePath, strMainBatchText);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreteServiceRestartBatch", e);
            }

            strBatchFilePath = null;
            strMainBatchText = null;
            AssemblyPath = null;
        }


        /// <summary>
        /// Creates the MailsList control, wires its events, docks it to fill splitContainer1's
        /// second panel, then binds an empty mail table. Columns are added before binding, and the
        /// header checkbox is disabled after the binding-complete step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MailListInitialisation()
        {
            string strFunctionName = "MailListInitialisation";

            try
            {
                m_objMailsList = new MailsList(m_objBusinessLogic, m_font, m_objSYSLocal, false);

                registerMailListEvents();
                m_objMailsList.Dock = DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add(m_objMailsList);

                // The current dt_Mails is passed in and the returned table replaces it, so the
                // grid is bound to the table the field holds.
                dt_Mails = m_objBusinessLogic.GetBlankMailsDataTable(dt_Mails, false);

                m_objMailsList.AddColumnsToMailListDataGridView(false, true, false);
                m_objMailsList.BindDataTableToDataGridView(dt_Mails);
                m_objMailsList.OnDataBindingComplete();
                m_objMailsList.DisableHeaderCheckBox();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }

        /// <summary>
        /// OnShown Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OutlookView_Shown(object sender, EventArgs e)
        {
            // Closes the splash and clears its reference, initialises file data, shows the demo
            // limits if needed, and then opens the startup case dialog modally.
            string strFunctionName = "OutlookView_Shown";
            string strCaseNumber = string.Empty;

            try
            {
                if (splash != null)
                {
                    splash.Close();
                    splash = null;
                }

                AllFileDataInitialisation();

                if (MessageClass.IsDemoVersion)
                {
                    Text = Text + " Demo Version";
                    #region DemoVersion
                    string strLimitation = " - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_TOTAL_FILE_COUNT.Trim();
                    string strEachType = " - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_EACH_TYPE.Trim();
                    string strFileSize = " - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_FILE_SIZE.Trim();
                    // PadLeft pads the second and third lines with leading spaces to 68 and 67
                    // characters in total, so they are indented under the first line; a line
                    // already that long is not changed.
                    UtilShowLongAlert(MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_ONLY + strLimitation + "\r\n" + strEachType.PadLeft(68) + "\r\n" + strFileSize.PadLeft(67), Choice.OK, IconType.Warning);
                    #endregion
                }

                StartupCaseInfo StartupCaseInfoFile = new StartupCaseInfo(m_objBusinessLogic);
                StartupCaseInfoFile.ShowDialog();
                // The flags are checked in order: create case, then open case, then exit only when
                // Close was clicked and Cancel was not. Any other result leaves the form open with
                // no case loaded.
                if (StartupCaseInfoFile.CreateCaseClick)
                {
                    toolStrip_NewCase_Click(sender, e);
                }
                else if (StartupCaseInfoFile.OpenCaseClick)
                {
                    toolStripLabel_OpenCase_Click(sender, e);
                }
                else if (StartupCaseInfoFile.CancelClick == false && StartupCaseInfoFile.CloseClick)
                {
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }

        /// <summary>
        /// Accepts the license only if the executable's folder holds exactly one *.Lic file whose
        /// product name equals company + " " + product. Otherwise it warns and opens the activation
        /// dialog. The method returns false only when the activation step throws; every other path
        /// returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckLicenseFileDetails()
        {
            string strProductName = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
            string strExecutablePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string[] files = System.IO.Directory.GetFiles(strExecutablePath, "*.Lic", System.IO.SearchOption.TopDirectoryOnly);
            // When there are zero or several files, the Length check makes || short-circuit, so
            // GetProductName is never called with an empty or ambiguous name.
            string strLicFileName = files.Length > 0 ? System.IO.Path.GetFileName(files[0]) : string.Empty;

            if ((files.Length != 1) || (strProductName.Equals(SysLicenseUtil.GetProductName(strExecutablePath + @"\" + strLicFileName)) == false))
            {
                UtilShowAlert("Invalid license.", Choice.OK, IconType.Warning);
                try
                {
                    // The assembly name is read before the dialog so that both kill calls can use
                    // it if activation is cancelled.
                    string AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

                    SysActivation sys = new SysActivation(m_objSYSLocal, MessageClass.TestBuild);
                    sys.ShowDialog();
                    if (sys.CancelClicked &&
                        MessageClassLic.ActivalteLic)
                    {
                        // Kill All the process before closing the application
                        SysUtil.FindAndKillProcess(AssemblyName);
                        KillProcess(AssemblyName);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CheckLicenseFileDetails", ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps a search field name to the stored field(s) it stands for: each StartsWith/EndsWith
        /// variant becomes its base field, the subject-and-body field becomes "Subject,Body", and
        /// "All"/"AllNotAnalyzed" become every indexing field joined with commas. Any other name is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetOriginalFieldName(string FieldName)
        {
            string strOriginalFieldName = FieldName;
            try
            {

                switch (FieldName)
                {
                    case m_Concatenated_Field_Subject_StartsWith:
                    case m_Concatenated_Field_Subject_EndsWith:
                        strOriginalFieldName = m_FieldName_Subject;
                        break;
                    case m_Concatenated_Field_Body_StartsWith:
                    case m_Concatenated_Field_Body_EndsWith:
                        strOriginalFieldName = m_Field_Name_Body;
                        break;
                    case m_Concatenated_Field_CC_StartsWith:
                    case m_Concatenated_Field_CC_EndsWith:
                        strOriginalFieldName = m_FieldName_CC;
                        break;
                    case m_Concatenated_Field_BCC_StartsWith:
                    case m_Concatenated_Field_BCC_EndsWith:
                        strOriginalFieldName = m_FieldName_BCC;
                        break;
                    case m_Concatenated_Field_Sender_StartsWith:
                    case m_Concatenated_Field_Sender_EndsWith:
                        strOriginalFieldName = m_FieldName_SenderEmailAddress;
                        break;
                    case m_Concatenated_Field_To_StartsWith:
                    case m_Concatenated_Field_To_EndsWith:
                        strOriginalFieldName = m_FieldName_To;
                        break;
                    case m_Concatenated_Field_SubjectAndBody:
                        strOriginalFieldName = "Subject,Body";
                        break;
                    case "AllNotAnalyzed":
                    case "All":
                        // Reset to null so an empty or null field list returns null instead of
                        // "All".
                        strOriginalFieldName = null;
                        Hashtable htFields;
                        List<string> listFields;
                        m_objBusinessLogic.GetListOfFieldsForIndexing(out htFields, out listFields);
                        if (listFields != null && listFields.Count > 0)
                        {
                            // Each field is added with a leading comma: for ["Subject","Body"],
                            // null + ",Subject" gives ",Subject", then ",Subject,Body".
                            foreach (string str in listFields)
                            {
                                strOriginalFieldName = strOriginalFieldName + "," + str;
                            }
                            if (!string.IsNullOrEmpty(strOriginalFieldName))
                            {
                                // Trimming the commas removes the leading one, giving
                                // "Subject,Body".
                                strOriginalFieldName = strOriginalFieldName.Trim(new char[] { ',' });
                                strOriginalFieldName = strOriginalFieldName.Trim();
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetOriginalFieldName", e);
            }
            // After a caught exception this returns whatever was assigned so far, which may be the
            // input name or a partly built list.
            return strOriginalFieldName;
        }

        #endregion
    }
}
