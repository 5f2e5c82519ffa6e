using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using MailExaminer.Classes;
using MailExaminer.Forms;
using SYSLocalLibrary;
using Xunit;

namespace Program.Tests
{
    public class BulkAddTests
    {
        /// <summary>
        /// Add File > Bulk on a folder with an MBOX, a PST and an NSF file: the dialog lists each with its type, its Add
        /// queues all three, and the demo edition's check (OutlookView's CheckDemoLimitation, a new case) lets all three through.
        /// </summary>
        [Fact]
        public void BulkFolderOfThreeFormatsIsQueuedWithEachType()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "bulkadd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                foreach (string strName in new[] { "box.mbox", "store.pst", "mail.nsf" })
                    File.WriteAllText(Path.Combine(strDir, strName), "mail");
                MessageClass.i_CurrentCaseID = "bulkcase";
                MessageClass.str_CurrentCaseName = "Bulk";
                BusinessLogic objLogic = new BusinessLogic();
                // The string table the main window hands its dialogs (OutlookView's m_objSYSLocal).
                MessageClass.LocaleManager = Column_Display.LocaleManager = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
                using (AddFile objForm = new AddFile(objLogic, SystemFonts.DefaultFont, MessageClass.LocaleManager))
                {
                    typeof(AddFile).GetMethod("AddFile_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objForm, new object[] { null, EventArgs.Empty });
                    objForm.AddFileToGridView(strDir);
                    object[] arrArgs = { null, null };
                    typeof(AddFile).GetMethod("ValidateAndAddBulkFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objForm, arrArgs);
                    Assert.True((bool)arrArgs[1]);

                    bool blnCrossed = false;
                    Dictionary<string, MessageClass.XMLFileValues> dictAccepted = objLogic.ChekDemoVersionLimitation(new Dictionary<string, string>(), objForm.FilesToScan, ref blnCrossed);
                    Assert.False(blnCrossed);
                    Assert.Equal(new[] { "box.mbox:MBOX", "mail.nsf:Lotus Notes", "store.pst:Microsoft Outlook" },
                        dictAccepted.Values.Select(v => Path.GetFileName(v.FilePath) + ":" + v.FileType).OrderBy(s => s));
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
