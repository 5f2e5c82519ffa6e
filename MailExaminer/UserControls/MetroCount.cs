/*
 * Shows mail count, file count and size in three coloured tiles and lets callers fill or reset
 * them. setValue formats the two counts through GetNumberInFormat and writes the size text as
 * given, while ClearData puts every tile back to "0". Each method catches its own exceptions and
 * sends them to the shared static logger instead of throwing.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using Logger;
using System.Reflection;
using SYSLocalLibrary;

namespace MailExaminer.UserControls
{
    public partial class MetroCount : UserControl
    {
        private string CLASS_NAME = "MetroCount";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        ClassResourceManager LocalManager;

        public MetroCount()
        {
            LocalManager = new ClassResourceManager("MailExaminer.Resourcess.LocalResourceManager", Assembly.GetExecutingAssembly());
            InitializeComponent();
        }

        internal void setValue(string FileCount, string MailCount, string CompletedFile, string Size)
        {
            string METHOD_NAME = "setValue";
            try
            {
                // A null or empty count leaves its label as it was; a non-numeric count throws
                // inside Convert.ToInt64, which skips every later assignment, the size included.
                if (!string.IsNullOrEmpty(FileCount))
                    lblFileCountData.Text = GetNumberInFormat(Convert.ToInt64(FileCount));
                if (!string.IsNullOrEmpty(MailCount))
                    lblMailCountData.Text = GetNumberInFormat(Convert.ToInt64(MailCount));

                lblFileSizeData.Text = Size;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        internal void ClearData()
        {
            string METHOD_NAME = "ClearData";
            try
            {
                lblFileCountData.Text = "0";
                lblFileSizeData.Text = "0";
                lblMailCountData.Text = "0";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

        }

        /// <summary>
        /// Returns the text from the first dot onward, so "12.50" gives ".50"; with no dot, or with
        /// a null input that lands in the catch, it returns null.
        /// </summary>
        internal string GetNumberAfterDecimalPoint(string Number)
        {
            string METHOD_NAME = "GetNumberAfterDecimalPoint";
            string Result = null;
            
            try
            {
                if (Number.Contains("."))
                {
                    Result = Number.Substring(Number.IndexOf("."));
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return Result;
        }

        internal string GetNumberInFormat(Int64 Number)
        {
            string METHOD_NAME = "GetNumberInFormat";
            string Result = null;
            System.Globalization.NumberFormatInfo currencyFormat = null;
            try
            {
                currencyFormat = new System.Globalization.NumberFormatInfo();
                currencyFormat.CurrencyGroupSeparator = ",";
                // Groups of three and then two digits, so 1234567 becomes "12,34,567"; with the
                // empty symbol and this instance's default negative pattern, -1234 becomes
                // "(1,234)".
                currencyFormat.CurrencyGroupSizes = new int[] { 3, 2 };
                currencyFormat.CurrencySymbol = "";

                Result = Number.ToString("c0", currencyFormat);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            currencyFormat = null;
            return Result;
        }
    }
}
