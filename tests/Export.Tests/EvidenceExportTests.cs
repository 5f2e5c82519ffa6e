using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CG.Controls.NavigationBar;
using MailExaminer.Classes;
using MailExaminer.Forms;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Export.Tests
{
    public partial class ExportTests
    {
        /// <summary>
        /// Both mails of a scanned file added to evidence and ticked in the evidence list, then the toolbar Export of the
        /// main window in the evidence context, its dialogs answered as a user would (EML named by subject, destination typed): both mails
        /// are written and the export reports its end, which closes the export-count box.
        /// </summary>
        [Fact]
        public void TheToolbarExportOfTheEvidenceListWritesTheTickedMailsAndEnds()
        {
            string strDest = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "evidence")).FullName;
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            List<string> lstDialogs = new List<string>();
            bool blBoxStayedOpen = false;
            string strContext = MessageClass.m_strCurrentContext;
            using (OutlookView objView = new OutlookView(strLicence, null))
            using (Timer objTimer = new Timer { Interval = 100 })
            {
                IntPtr hWnd = objView.Handle;
                BusinessLogic objLogic = Field<BusinessLogic>(objView, "m_objBusinessLogic");
                objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                objLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + objLogic.m_TodaysDateFolderName);
                Assert.True(objLogic.DeSerailizeReader(m_objCase.m_strInboxMD5));
                List<string> lstFiles = new List<string> { m_objCase.m_strInboxMD5 };
                // Add To Evidence on both mails of the file, then the evidence list opened and its mails ticked.
                AddDataToEvidenceListParams objParams = new AddDataToEvidenceListParams();
                objParams.EvidenceType = MessageClass.EvidenceType.Mails;
                objParams.EvidenceList = new ArrayList(objLogic.GetMailsOfGivenFolder(lstFiles, "", true).Rows);
                Assert.True(objLogic.AddDataToEvidenceList(objParams).Succeed);
                Field<ExNavigationBar>(objView, "exNavigationBar").SelectedPanel = Field<ExNavigationPanel>(objView, "exNavigationPanel_EvidenceList");
                MessageClass.m_strCurrentContext = "exNavigationPanel_EvidenceList";
                foreach (DataRow objRow in objLogic.GetBookmarkMailsOfGivenFile(lstFiles, "", false).Rows)
                    objLogic.AddOrDeleteSelectedItemFromEvidenceDict(MailID.GetMailIDObject(Convert.ToString(objRow["CompMailId"])), true);

                DateTime dtGiveUp = DateTime.Now.AddSeconds(90);
                objTimer.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (objForm is ExportProgress)
                        {
                            // The box closes itself at the export's end; Stop it when it does not.
                            if (DateTime.Now > dtGiveUp) { blBoxStayedOpen = true; objForm.Close(); }
                            continue;
                        }
                        if (objForm is ExportOptions)
                        {
                            foreach (ListViewItem objItem in Field<ListView>(objForm, "listView_ExportOptions").Items) objItem.Selected = objItem.Name == "EML";
                            Field<TextBox>(objForm, "textBox_Dest").Text = strDest;
                            Field<ComboBox>(objForm, "comboBox_NamingConvention").Text = "Subject";
                            Field<Button>(objForm, "button_OK").PerformClick();
                            continue;
                        }
                        lstDialogs.Add(objForm.GetType().Name + ":" + string.Join("|", All(objForm).Where(c => !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                        objForm.Close();
                    }
                };
                objTimer.Start();
                typeof(OutlookView).GetMethod("toolStripBtn_Export_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objView, new object[] { null, EventArgs.Empty });
                objTimer.Stop();
            }
            // The context is global: the class's other exports run in the one they found.
            MessageClass.m_strCurrentContext = strContext;
            Assert.False(blBoxStayedOpen, "the export-count box stayed open");
            Assert.Contains(lstDialogs, d => d.Replace(" ", "").Contains("exported:2"));
            Assert.Contains("the figures are attached", File.ReadAllText(Path.Combine(strDest, "Quarterly figures.eml")));
            Assert.Contains("See you at noon.", File.ReadAllText(Path.Combine(strDest, "Lunch.eml")));
        }
    }
}
