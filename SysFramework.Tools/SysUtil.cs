/*
 * Static helpers that open the framework's modal dialogs (short alert, long alert, about box,
 * prerequisite list) and run a few process and file checks. Each dialog helper fills a parameter
 * object, passes it to the form through SetFeilds or SetFields, and then blocks in ShowDialog
 * until the user closes the form. Most helpers catch and discard every exception, so a failed
 * dialog does not reach the caller. The version check depends on files placed beside the executing
 * assembly. It also uses the nested class's MD5 hex helper to turn the contents of Release.Txt
 * into the name of a second file to look for.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Diagnostics;
using SysFramework.Tools.SysAlertMessage;
using SysFramework.Tools.SysAboutUs;
using SysFramework.Tools.SysPrerequesite;
using System.Runtime.CompilerServices;

namespace SysFramework.Tools
{
    public class SysUtil
    {
        /// <summary>            
        /// variable to store class name      
        /// </summary>     
        private const string CLASS_NAME = "SysAlertMessage";

        /// <summary>            
        /// variable to represent current year.      
        /// </summary>     
        internal static string Year;

        /// <summary>            
        /// Static constructor called first time when the class is          
        /// initialized to set the year.      
        /// </summary>     
        static SysUtil()
        {
            // Get current year.          
            Year = Convert.ToString(DateTime.Now.Year);
        }

        /// <summary>     
        /// To show Alert message box.       
        /// </summary>     
        /// <param name="p_strCaption">Title to be displayed.</param>        
        /// <param name="p_strMessage">Message to be displayed.</param>     
        /// <returns>returns the dialog result.</returns>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowAlert(string p_strCaption, string p_strMessage, Choice p_EType, IconType p_EIconType)
        {
            // The form is declared outside the try so its DialogResult can still be read after the
            // catch. This overload leaves CompanyName at its AlertParams default.
            SysAlertMessage.AlertMessage p_frmMessage = null;
            AlertParams objAlertParams = null;

            try
            {
                p_frmMessage = new SysAlertMessage.AlertMessage();
                objAlertParams = new AlertParams();
                objAlertParams.ProductName = p_strCaption;
                objAlertParams.Message = p_strMessage;
                objAlertParams.ChoiceButton = p_EType;
                objAlertParams.ObjIconType = p_EIconType;
                // The window title and ProductName both receive the same caption string.
                p_frmMessage.Text = p_strCaption;
                p_frmMessage.SetFeilds(objAlertParams);
                // ShowDialog blocks until the form closes, and the button the form assigns becomes
                // the DialogResult returned below.
                p_frmMessage.ShowDialog();
            }
            catch (Exception)
            {
            }
            // An exception while building or showing the form is discarded, so the value returned
            // is whatever DialogResult the form holds at this point.
            return p_frmMessage.DialogResult;
        }//End Fuction ShowAlert.        
        
        /// <summary>     
        /// To show Alert message box.       
        /// </summary>     
        /// <param name="p_strCaption">Title to be displayed.</param>        
        /// <param name="p_strMessage">Message to be displayed.</param>     /// <returns>returns the dialog result.</returns>       
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowAlert(string CompanyName, string ProductName, string Message, Choice p_EType, IconType p_EIconType)
        {
            // Follows the same steps as the caption overload and also passes CompanyName, but the
            // title uses ProductName alone.
            SysAlertMessage.AlertMessage p_frmMessage = null;
            AlertParams objAlertParams = null;

            try
            {
                p_frmMessage = new SysAlertMessage.AlertMessage();
                objAlertParams = new AlertParams();
                objAlertParams.CompanyName = CompanyName;
                objAlertParams.ProductName = ProductName;
                objAlertParams.Message = Message;
                objAlertParams.ChoiceButton = p_EType;
                objAlertParams.ObjIconType = p_EIconType;
                p_frmMessage.Text = ProductName;
                p_frmMessage.SetFeilds(objAlertParams);
                p_frmMessage.ShowDialog();
            }
            catch (Exception)
            {
            }
            return p_frmMessage.DialogResult;
        }//End Fuction ShowAlert.
        
        /// <summary>     
        /// To show Alert message box.       
        /// </summary>     
        /// <param name="p_strCaption">Title to be displayed.</param>        
        /// <param name="p_strMessage">Message to be displayed.</param>     
        /// <returns>returns the dialog result.</returns>     
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowAlert(string CompanyName, string ProductName, string Message, string LinkText, string LinkValue, Choice p_EType, IconType p_EIconType)
        {
            // Also passes LinkText and LinkValue; how the form presents them is decided inside
            // SetFeilds.
            SysAlertMessage.AlertMessage p_frmMessage = null;
            AlertParams objAlertParams = null;

            try
            {
                p_frmMessage = new SysAlertMessage.AlertMessage();
                objAlertParams = new AlertParams();
                objAlertParams.CompanyName = CompanyName;
                objAlertParams.ProductName = ProductName;
                objAlertParams.Message = Message;
                objAlertParams.LinkText = LinkText;
                objAlertParams.LinkValue = LinkValue;
                objAlertParams.ChoiceButton = p_EType;
                objAlertParams.ObjIconType = p_EIconType;
                p_frmMessage.Text = ProductName;
                p_frmMessage.SetFeilds(objAlertParams);
                p_frmMessage.ShowDialog();
            }
            catch (Exception)
            {
            }
            return p_frmMessage.DialogResult;
        }//End Fuction ShowAlert.       
        
        /// <summary>     
        /// To show Alert message box.       
        /// </summary>     
        /// <param name="p_strCaption">Title to be displayed.</param>     
        /// <param name="p_strMessage">Message to be displayed.</param>      
        /// <returns>returns the dialog result.</returns>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowAlert(string p_strCaption, string p_strMessage)
        {
            // Unlike the other ShowAlert overloads, this one has no try/catch, so a failure while
            // building or showing the form propagates to the caller.
            SysAlertMessage.AlertMessage p_frmMessage = new SysAlertMessage.AlertMessage();

            // ChoiceButton and ObjIconType are not set, so the form receives the default choice
            // and icon from AlertParams.
            AlertParams objAlertParams = new AlertParams();
            objAlertParams.ProductName = p_strCaption;
            objAlertParams.Message = p_strMessage;
            p_frmMessage.Text = p_strCaption;
            p_frmMessage.SetFeilds(objAlertParams);

            p_frmMessage.ShowDialog();
            return p_frmMessage.DialogResult;
        }//End Fuction ShowAlert.        
        
        /// <summary>     
        /// To show AlertLong message box.       
        /// </summary>     
        /// <param name="p_strCaption">Title to be displayed.</param>     
        /// <param name="p_strMessage">Message to be displayed.</param>      
        /// <returns>returns the dialog result.</returns>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult ShowLongAlert(string CompanyName, string ProductName, string Message, Choice p_EType, IconType p_EIconType)
        {
            // Uses the AlertLongMessage form instead of AlertMessage, and fills the parameters
            // exactly as the five-argument ShowAlert does.
            SysAlertMessage.AlertLongMessage p_frmMessage = null;
            AlertParams objAlertParams = null;

            try
            {
                p_frmMessage = new SysAlertMessage.AlertLongMessage();
                objAlertParams = new AlertParams();
                objAlertParams.CompanyName = CompanyName;
                objAlertParams.ProductName = ProductName;
                objAlertParams.Message = Message;
                objAlertParams.ChoiceButton = p_EType;
                objAlertParams.ObjIconType = p_EIconType;
                // The title joins company and product with one space, so X and Y give "X Y". A
                // null or empty CompanyName leaves a leading space.
                p_frmMessage.Text = CompanyName + " " + ProductName;
                p_frmMessage.SetFeilds(objAlertParams);
                p_frmMessage.ShowDialog();
            }
            catch (Exception)
            {
            }
            return p_frmMessage.DialogResult;
        }//End Fuction ShowLongAlert.        
        
        /// <summary>        
        /// To show about us dialog box.        
        /// </summary>        
        /// <param name="companyName"> Company name to display</param>        
        /// <param name="productName">Product name to display </param>        
        /// <param name="productVersion">Product version to display</param>        
        /// <param name="productWebsite">Product website to display</param>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutUs(string companyName, string productName,
                                         string productVersion, string productWebsite)
        {
            // Year is not set here, so the about box gets the AboutUsParams default, and this
            // method does not read the static Year field.
            AboutUsParams objAboutParams = new AboutUsParams();
            SysAboutUs.AboutUs frmAboutDialog = new SysAboutUs.AboutUs();
            objAboutParams.ProductName = productName;
            objAboutParams.ProductVersion = productVersion;
            objAboutParams.CompanyName = companyName;
            objAboutParams.ProductWebSite = productWebsite;
            // SetFields runs before ShowDialog so the form already holds its values when it opens
            // modally.
            frmAboutDialog.SetFields(objAboutParams);
            frmAboutDialog.ShowDialog();
        }//End Function Show About Us.        
        
        
        /// <summary>        
        /// To show about us dialog box.        
        /// </summary>        
        /// <param name="companyName"> Company name to display</param>        
        /// <param name="productName">Product name to display </param>        
        /// <param name="productVersion">Product version to display</param>        
        /// <param name="productWebsite">Product website to display</param>      
        /// <param name="year">Copyrights year </param>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutUs(string companyName, string productName,
                                         string productVersion, string productWebsite,
                                         int year)
        {
            AboutUsParams objAboutParams = new AboutUsParams();
            SysAboutUs.AboutUs frmAboutDialog = new SysAboutUs.AboutUs();
            objAboutParams.ProductName = productName;
            objAboutParams.ProductVersion = productVersion;
            objAboutParams.CompanyName = companyName;
            objAboutParams.ProductWebSite = productWebsite;
            objAboutParams.Year = year.ToString();
            frmAboutDialog.SetFields(objAboutParams);
            frmAboutDialog.ShowDialog();
        }//End Function Show About Us.       
        
        /// <summary>        
        /// To show about us dialog box.
        /// </summary>        
        /// <param name="productName">Product name to display </param>        
        /// <param name="productVersion">Product version to display</param>        
        /// <param name="productWebsite">Product website to display</param>       
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutUs(string productName,
                                      string productVersion, string productWebsite)
        {
            // This overload leaves both CompanyName and Year at their AboutUsParams defaults.
            AboutUsParams objAboutParams = new AboutUsParams();
            SysAboutUs.AboutUs frmAboutDialog = new SysAboutUs.AboutUs();
            objAboutParams.ProductName = productName;
            objAboutParams.ProductVersion = productVersion;
            objAboutParams.ProductWebSite = productWebsite;
            frmAboutDialog.SetFields(objAboutParams);
            frmAboutDialog.ShowDialog();
        }//End Function Show About Us.        
        
        /// <summary>        
        /// To show about us dialog box with the default company name.
        /// </summary>        
        /// <param name="productName">Product name to display </param>        
        /// <param name="productVersion">Product version to display</param>        
        /// <param name="productWebsite">Product website to display</param>      
        /// <param name="year">copyrights year </param>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutUs(string productName,
                                         string productVersion, string productWebsite, int Year)
        {
            // This is the only about-box overload that discards exceptions; the others let
            // failures from the form reach the caller.
            try
            {
                AboutUsParams objAboutParams = new AboutUsParams();
                SysAboutUs.AboutUs frmAboutDialog = new SysAboutUs.AboutUs();
                // CompanyName is a fixed literal here rather than a parameter, so every caller of
                // this overload shows the same company.
                objAboutParams.CompanyName = "PrinoVex";
                objAboutParams.ProductName = productName;
                objAboutParams.ProductVersion = productVersion;
                objAboutParams.ProductWebSite = productWebsite;
                objAboutParams.Year = Convert.ToString(Year);
                frmAboutDialog.SetFields(objAboutParams);
                frmAboutDialog.ShowDialog();
            }
            catch (Exception)
            {
            }
        }//End Function Show About Us.       
        
        /// <summary>        
        /// To show about us dialog box.
        /// </summary>        
        /// <param name="p_objAboutParams">About us Params</param>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutUs(AboutUsParams p_objAboutParams)
        {
            // The caller's object goes straight to the form, so any field the caller left unset
            // appears as its default.
            SysAboutUs.AboutUs frmAboutDialog = new SysAboutUs.AboutUs();
            frmAboutDialog.SetFields(p_objAboutParams);
            frmAboutDialog.ShowDialog();
        }//End Function Show About Us.       
        
        /// <summary>        
        /// To find a process and Kill it     
        /// </summary>        
        /// <param name="name">exe name in task manager</param>        
        /// <returns>return true if process being for killed and killed otherwrise false</returns>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FindAndKillProcess(string name)
        {
            // Enumerates every process on the local machine in the order GetProcesses returns
            // them, so when several processes match, which one is ended is not fixed.
            foreach (Process clsProcess in Process.GetProcesses())
            {
                // This is a case-sensitive prefix match: "note" matches "notepad", and an empty
                // name matches every process. ProcessName carries no ".exe", so a name that ends
                // in ".exe" never matches.
                if (clsProcess.ProcessName.StartsWith(name))
                {
                    // Only the first match is killed before returning true. Exceptions thrown by
                    // Kill, for example for a process that cannot be ended, are not caught.
                    clsProcess.Kill();
                    return true;
                }
            }
            return false;
        }//End Function FindAndKillProcess.        
        
        /// <summary>       
        /// To show CheckPrerequesite dialog box.       
        /// </summary>        
        /// <param name="objRequisite">List of Requesites object.</param>      
        /// <param name="CheckOnce">True if Our run once.</param>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckPrerequisite(Requisite objRequisite,
                                     bool CheckOnce)
        {
            // A marker file next to the executable records that the prerequisite dialog has
            // already been shown.
            string strFile = Application.StartupPath + @"\Prerequisite.txt";
            // Failures in file access or in the form are discarded, so the caller cannot tell
            // whether the check ran.
            try
            {
                // With CheckOnce, the dialog appears only while the marker file is missing.
                // Without it, the dialog shows on every call and the marker is neither read nor
                // written.
                if (CheckOnce)
                {
                    FileInfo objFile = new FileInfo(strFile);
                    if (!objFile.Exists)
                    {
                        Prerequesite frmPreRequisite = new Prerequesite(objRequisite);
                        frmPreRequisite.ShowDialog();
                        // The marker is created only when the form reports m_isCreateFile. If the
                        // form closes without that flag set, the dialog appears again on the next
                        // call.
                        if (frmPreRequisite.m_isCreateFile == true)
                        {
                            objFile.Create();
                        }
                    }
                }
                else
                {
                    Prerequesite frmPreRequisite = new Prerequesite(objRequisite);
                    frmPreRequisite.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }//End Function CheckPrerequesite.        
        
        /// <summary>       
        /// To check for Full Version .       
        /// </summary>        
        /// <returns>Returns true or false.</returns>   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFullVersion()
        {
            // Both files are resolved against the folder of the executing assembly, not against
            // Application.StartupPath as in CheckPrerequisite.
            string strReleaseFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Release.Txt";
            if (System.IO.File.Exists(strReleaseFile) == true)
            {
                // Release file is located and now checking for product file.                
                string emailAddress = System.IO.File.ReadAllText(strReleaseFile);
                // The whole file text is hashed, including any trailing newline or spaces, so the
                // exact bytes decide which product file name is expected.
                string emailHash = ActivateProductClass.GetMD5Hash(emailAddress);
                // The expected file name is the 32-character lowercase hex hash plus ".Txt". Only
                // the file's existence is checked; its contents are never read.
                string productFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\" + emailHash + ".Txt";
                if (System.IO.File.Exists(productFile) == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }//End Function IsFullVersion.        
        
        /// <summary>       
        /// Internal class to check with product version.
        /// </summary> 
        private static class ActivateProductClass
        {
            /// <summary>
            /// Accepts a key equal to the MD5 hex of either "email_date_product" or "email_date"
            /// for any of six days around today. The comparison is ordinal, so an uppercase key
            /// never matches the lowercase output of GetMD5Hash.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static bool IsLicenseValid(string productName, 
                                                    string emailAddress, 
                                                    string productKey)
            {

                // One fixed emailAddress value is accepted immediately, whatever productName and
                // productKey are.
                if (emailAddress == "BUILD-HOST-01")
                    return true;

                // i runs from -3 to 2, so the window covers the three days before today, today
                // itself, and the two days after.
                for (int i = (-3); i < 3; i++)
                {
                    DateTime dtm = DateTime.Today.AddDays(((double)(i)));
                    // Day and month are not zero-padded, so day 5 of month 3 gives "5-3-" followed
                    // by the four-digit year. A key built with padded digits would not match.
                    String strday = dtm.Day + "-" + dtm.Month + "-" + dtm.Year;

                    // This first form includes the product name, so the key holds for a single
                    // product.
                    string strkey = emailAddress + "_" + strday + "_" + productName;
                    string emailHash = GetMD5Hash(strkey);

                    if (emailHash == productKey)
                    {
                        return true;
                    }

                    //If user register its product now days
                    emailHash = emailAddress + "_" + strday;
                    // This second form leaves out the product name, so a matching key validates
                    // for any productName.
                    emailHash = GetMD5Hash(emailHash);
                    if (emailHash == productKey)
                    {
                        return true;
                    }
                }
                return false;
            }//End Function IsLicenseValid.              
            
            /// <summary>  
            /// Calculates the MD5 hash of the given string  
            /// </summary>  
            /// <param name="input">The input.</param>  
            /// <returns>MD5 hash of the specified input</returns>  
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static string GetMD5Hash(string input)
            {
                System.Security.Cryptography.MD5CryptoServiceProvider x = new
                        System.Security.Cryptography.MD5CryptoServiceProvider();
                // The input is encoded as UTF-8, so each non-ASCII character adds several bytes to
                // the hash input. A null input throws from GetBytes.
                byte[] bs = System.Text.Encoding.UTF8.GetBytes(input);
                bs = x.ComputeHash(bs);
                System.Text.StringBuilder s = new System.Text.StringBuilder();
                foreach (byte b in bs)
                {
                    // Each of the 16 hash bytes becomes two lowercase hex digits, so the result is
                    // always 32 characters long.
                    s.Append(b.ToString("x2").ToLower());
                }
                return s.ToString();
            }//End Function GetMD5Hash.      
            
            /// <summary>
            /// Rebuilds a backslash-separated path: invalid file-name characters in every segment
            /// after the first are replaced with '_', the result is cut to at most length
            /// characters, and a trailing backslash is appended.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string GetFolderName(String destPath, int length)
            {
                String strFolderName = "";
                String strPath = "";
                Char[] invalidPathChars;

                try
                {
                    invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
                    // A null or empty path is replaced by a placeholder folder name, which gives
                    // "Empty_Subject\" when length allows.
                    if (string.IsNullOrEmpty(destPath) == true)
                        destPath = "Empty_Subject";

                    string[] arr = destPath.Split(new char[] { '\\' });

                    // The first segment (a drive such as C:) is kept unchanged, so its colon
                    // survives even though the colon is an invalid file-name character.
                    destPath = arr[0] + @"\";
                    // Doubled backslashes produce empty segments, and these stay empty, so the
                    // doubled separators are kept in the output.
                    for (int i = 1; i < arr.Length; i++)
                    {
                        strFolderName = arr[i];

                        foreach (char c in invalidPathChars)
                        {
                            strFolderName = strFolderName.Replace(c, '_');
                        }
                        // For C:\a?b\c with length 100, the loop builds C:\a_b\c\. The next step
                        // trims the final backslash, nothing is cut, and C:\a_b\c\ is returned.
                        destPath = destPath + strFolderName + @"\";
                    }

                    // Removes the single trailing backslash added by the loop, so the truncation
                    // below counts only path characters.
                    destPath = destPath.Substring(0, destPath.Length - 1);
                    strPath = destPath;

                    // Truncation can cut inside a segment. Because a backslash is appended
                    // afterwards, the result can be up to length + 1 characters, and a length of 0
                    // returns just a backslash.
                    if (strPath.Length > length)
                    {
                        strPath = strPath.Substring(0, length);
                    }
                    return strPath + @"\";
                }
                catch (Exception)
                {
                    // On failure, for example when a negative length makes Substring throw, the
                    // method returns destPath as far as it had been rebuilt, without the trailing
                    // backslash added on success.
                    return destPath;
                }
            }
        }//End class ActivateProductClass.       
    }
}
