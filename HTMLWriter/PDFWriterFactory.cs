using System;
using System.IO;
using MailConverter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using HtmlWriter;

namespace HTMLWriter
{
    /// <summary>
    /// Plug-in entry point through which the export engine gets a PDF writer (listed as PDF in Writer.xml).
    /// </summary>
    internal class PDFWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            return new PDFManager(p_objCreateParam.p_strPath);
        }
    }

    /// <summary>
    /// Writes each mail as a .pdf through MailConverterX with the PDF option string and the item's PDF settings as page
    /// options; folders are made as for HTML.
    /// Any other item is reported as failed.
    /// </summary>
    internal class PDFManager : HTMLManager
    {
        private Methods m_objPdfMethods = new Methods();

        public PDFManager(string DestinationFolderPath) : base(DestinationFolderPath)
        {
        }

        public override bool AddItem(Folder p_objFolder, CreateParams p_Params)
        {
            ItemInfo objItemInfo = new ItemInfo();
            bool blnIsCreated = false;
            try
            {
                Mail objMail = (Mail)p_Params.objGenericMsgItem;
                objItemInfo.Subject = objMail.Subject;
                objItemInfo.EmlPath = objMail.m_strEMLFilePath;
                objItemInfo.ReaderID = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (m_objPdfMethods.ValidateParameters(p_Params.DestinationFolderPath, p_Params.DestinationFileNameWithoutExtension, objMail))
                {
                    string strPath = m_objPdfMethods.GetValidPathName(p_Params.DestinationFolderPath, p_Params.DestinationFolderPath.TrimEnd('\\') + "\\" + p_Params.DestinationFileNameWithoutExtension + ".pdf", p_Params.ShortFolderPath, false, out objItemInfo.FileNameChanged);
                    strPath = strPath.Substring(0, strPath.LastIndexOf('\\')) + "\\" + m_objPdfMethods.GetNewFileName(strPath);
                    new MailConverterXClass().Convert(objMail.m_strEMLFilePath, strPath, MessageClass.OptionString + PageOptions(p_Params.pdfPageDetails));
                    objItemInfo.SavedFilePath = strPath;
                    blnIsCreated = File.Exists(strPath);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("PDFManager->AddItem :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            if (blnIsCreated)
            {
                RaiseOnExportSuccess(objItemInfo);
            }
            else
            {
                objItemInfo.ErrorMsg = "Fail To Export";
                RaiseOnExportFailure(objItemInfo);
            }
            return blnIsCreated;
        }

        /// <summary>The saved PDF settings as page options: paper size, orientation and each margin that is set (inches).</summary>
        private static string PageOptions(PDFSettings p_objSettings)
        {
            string strOptions = "";
            if (p_objSettings != null)
            {
                string[] arrNames = { "-ps", "-po", "-mt", "-mb", "-ml", "-mr" };
                string[] arrValues = { p_objSettings.Paper_Size, p_objSettings.Paper_Orientation, p_objSettings.Top_Margin, p_objSettings.Bottom_Margin, p_objSettings.Left_Margin, p_objSettings.Right_Margin };
                for (int i = 0; i < arrNames.Length; i++)
                {
                    if (!string.IsNullOrEmpty(arrValues[i]))
                    {
                        strOptions += " " + arrNames[i] + " " + arrValues[i];
                    }
                }
            }
            return strOptions;
        }
    }
}
