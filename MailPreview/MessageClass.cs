/*
 * Holds shared helpers for a mail preview and the code that colours search tokens in a rich text
 * box. The static class keeps one logger that every catch block in the file writes to. It also
 * lazily builds a byte array from the built-in no-preview picture. HighLightRichTextBox loads text
 * or RTF into a hidden box and checks each token against a copy of that text. It collects
 * selection entries from the Highlight calls into one list, then restores the original value,
 * applies the whole list in one call and shows the box again. The two enums give the matching and
 * search modes a token can carry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;

namespace SelriVel.UI.MailPreview
{
    static class MessageClass
    {
        /// <summary>
        /// Passed as the class argument to LogError by this class's catch blocks, so logged errors
        /// can be traced back here.
        /// </summary>
        internal static string CLASS_NAME = "MessageClass";
        internal static string CompanyName = "PrinoVex";
        internal static string AppName = "Mail Preview";
        internal static bool obj_isCopyDone = true;

        public static ResourceFetcher m_resourceFetcher = new ResourceFetcher();
        /// <summary>
        /// Shared logger: HighlightTokens writes its errors here too, so replacing it changes where
        /// both classes log.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");

        /// <summary>
        /// Cache behind NoPreviewAvailableBytes. It stays null until the first read, and stays null
        /// again if conversion fails, so a failed conversion is retried on the next read.
        /// </summary>
        private static Byte[] NoPreviewAvailableArr = null;
        internal static string str_Image_NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\NoPreviewAvailable.gif";
        internal static Byte[] NoPreviewAvailableBytes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (NoPreviewAvailableArr == null)
                {
                    // The embedded image keeps its own raw format when imageToByteArray recognises
                    // it; PNG is used only when its format is none of those checked.
                    NoPreviewAvailableArr = imageToByteArray(Properties.Resources.no_preview_available, System.Drawing.Imaging.ImageFormat.Png);
                }
                return NoPreviewAvailableArr;
            }
        }
        /// <summary>
        /// Serialises an image to bytes, keeping its raw format when it matches one of the formats
        /// tested and otherwise using DefaultFormat. A JPEG input therefore gives JPEG bytes even
        /// when PNG is passed. Saving errors are logged and give null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Byte[] imageToByteArray(System.Drawing.Image imageIn, System.Drawing.Imaging.ImageFormat DefaultFormat)
        {
            try
            {
                if (imageIn != null)
                {
                    MemoryStream ms = new MemoryStream();
                    // Save to memory in the image's own format
                    if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        imageIn.Save(ms, imageIn.RawFormat);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Emf);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Exif);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Icon);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
                    {
                        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Tiff);
                    }
                    else
                    {
                        imageIn.Save(ms, DefaultFormat);
                    }
                    // Read the image and convert it to byte array
                    return ms.ToArray();
                }
                // A null image has nothing to save, so the caller gets null, the same result as a
                // logged failure.
                return null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "imageToByteArray", ex);
            }
            return null;
        }
        // For checking whether the application runs as a 32-bit or a 64-bit process.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool is64BitBuild()
        {
            bool functionReturnValue = false;
            try
            {
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this reports the
                // running process, not the OS. A 32-bit process on 64-bit Windows gets false.
                if (IntPtr.Size == 4)
                {
                    functionReturnValue = false;
                }
                else
                {
                    functionReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "is64BitMachine", ex);
            }
            return functionReturnValue;
        }
    }

    // Class used to store Highlight Tokens Information...
    [Serializable()]
    public class HighlightTokens
    {
        private const string CLASS_NAME = "HighlightTokens";
        /// <summary>
        /// Text to find. Surrounding double quotes are trimmed before the search, so a value of
        /// "invoice" in quotes matches invoice.
        /// </summary>
        public string value = null;
        /// <summary>
        /// Background colour passed to Highlight for every match of this token.
        /// </summary>
        public System.Drawing.Color objColor;
        /// <summary>
        /// Both defaults are the zero members of their enums, equal to Nothing and StandardSearch
        /// as well.
        /// </summary>
        public RegularExpressionTemplate objRegexTemplate = RegularExpressionTemplate.None;
        public SearchMode objSearchMode = SearchMode.GeneralSearch;
        /// <summary>
        /// Every constructor replaces this with a fresh array of the same four colours, so
        /// instances never share one array.
        /// </summary>
        public System.Drawing.Color[] colorHighlightSequence = null;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HighlightTokens()
        {
            // Initialize the Highlight color of matching tokens with a pre-defined sequence...
            colorHighlightSequence = new System.Drawing.Color[] { System.Drawing.Color.Yellow, System.Drawing.Color.LightGreen, System.Drawing.Color.Orange, System.Drawing.Color.LightCyan };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HighlightTokens(string p_strValue, System.Drawing.Color p_objColor)
        {
            // Initialize the Highlight color of matching tokens with a pre-defined sequence...
            colorHighlightSequence = new System.Drawing.Color[] { System.Drawing.Color.Yellow, System.Drawing.Color.LightGreen, System.Drawing.Color.Orange, System.Drawing.Color.LightCyan };
            value = p_strValue;
            objColor = p_objColor;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HighlightTokens(string p_strValue, System.Drawing.Color p_objColor, RegularExpressionTemplate p_RegexTemplate, SearchMode p_SearchMode)
        {
            // Initialize the Highlight color of matching tokens with a pre-defined sequence...
            colorHighlightSequence = new System.Drawing.Color[] { System.Drawing.Color.Yellow, System.Drawing.Color.LightGreen, System.Drawing.Color.Orange, System.Drawing.Color.LightCyan };
            value = p_strValue;
            objColor = p_objColor;
            objRegexTemplate = p_RegexTemplate;
            objSearchMode = p_SearchMode;
        }
        /// <summary>
        /// Method is used to Highlight RichTextBox 
        /// </summary>
        /// <param name="p_objRichTextBox">RichTextBox object</param>
        /// <param name="p_Value">text or RTF to show</param>
        /// <param name="tokens">tokens to highlight</param>
        /// <param name="blIsRTFScript">whether p_Value is RTF</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string p_Value, HighlightTokens[] tokens, bool blIsRTFScript)
        {
            try
            {
                // Kept hidden while its contents are replaced several times below. It is made
                // visible only at the end of the try, so an exception leaves it hidden.
                p_objRichTextBox.Visible = false;
                if (blIsRTFScript)
                {
                    p_objRichTextBox.Rtf = p_Value;
                }
                else
                {
                    p_objRichTextBox.Text = p_Value;
                }
                int dbColorIndex = 0; 
                p_objRichTextBox.DeselectAll();
                p_objRichTextBox.ScrollToStart();
                // A null or empty token array skips searching and only clears earlier highlight
                // colours.
                if (tokens != null && tokens.Length > 0)
                {
                    if (blIsRTFScript)
                    {
                        p_objRichTextBox.Rtf = p_Value;
                    }
                    else
                    {
                        // Analyse the text and make the text again as analyzed...
                        string strAnalyzedValue = removeSpecialChars_forStandardAnalyzer(p_Value);
                        // The search runs on the analysed copy. Each special character becomes
                        // exactly one space, which keeps the length, so positions found here line
                        // up with the original text restored later. In "a.b", b is at index 2 in
                        // both.
                        p_objRichTextBox.Text = strAnalyzedValue;
                    }
                        
                    // Receives entries from each Highlight call through its ref parameter and is
                    // replayed once the original value is back.
                    System.Collections.Generic.List<Tarro.Windows.Forms.SelectionIndex> m_List = new System.Collections.Generic.List<Tarro.Windows.Forms.SelectionIndex>();

                    for (int TokensPtr = 0; TokensPtr < tokens.Length; TokensPtr++)
                    {
                        // A token whose value is null throws at Trim. The catch logs it, and no
                        // later token is searched.
                        string strToSearch = tokens[TokensPtr].value;
                        string strToSearch1 = strToSearch.Trim('"');
                        // For case insensitive search
                        string strToSearch2 = p_objRichTextBox.Text.ToLower().Trim(' ');
                        // In the plain-text path the text checked is the analysed copy, but the
                        // token is not analysed. So a token "a.b" is compared against "a b" and
                        // skipped.
                        string strToSearch3 = strToSearch1.ToLower().Trim(' ');
                        if (strToSearch2.Contains(strToSearch3.Trim(' ')))
                        {
                            // Change the Color Scheme if the Matches are more than Total Colors Available...
                            if (dbColorIndex >= this.colorHighlightSequence.Length)
                            {
                                dbColorIndex = 0;
                            }
                            // Search for the words...
                            p_objRichTextBox.Highlight(strToSearch1, tokens[TokensPtr].objColor, false, false, ref m_List, true);
                        }
                    }
                    // Clears the colouring made during the search pass, puts back the untouched
                    // original value, then applies all collected entries at once.
                    if (blIsRTFScript)
                    {
                        p_objRichTextBox.SelectionBackColor = System.Drawing.Color.White;
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Rtf = p_Value;
                        p_objRichTextBox.Highlight(m_List);
                    }
                    else
                    {
                        if (!blIsRTFScript)
                        {
                            p_objRichTextBox.SelectionBackColor = System.Drawing.Color.White;
                            p_objRichTextBox.ClearBackColor(true);
                            p_objRichTextBox.Text = p_Value;
                            p_objRichTextBox.Highlight(m_List);
                        }
                    }
                    m_List = null;
                }
                else
                {
                    // With no tokens, any highlight colour left from a previous call is removed.
                    p_objRichTextBox.ClearBackColor(true);
                }

                p_objRichTextBox.Visible = true;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string removeSpecialChars_forStandardAnalyzer(string p_stringToAdd)
        {
            // If p_stringToAdd is null, every Replace throws inside the inner try and is ignored,
            // so null is returned.
            string nonSpecialChars = string.Empty;
            // Remove Special Characters...
            char[] str_SpecialChars = new char[] { '\\', '+', '-', '!', '(', ')', ':', '^', '[', ']', '{', '}', '~', '*', '?', '#', '.' };
            try
            {
                nonSpecialChars = p_stringToAdd;
                foreach (char str_sChar in str_SpecialChars)
                {
                    try
                    {
                        nonSpecialChars = nonSpecialChars.Replace(str_sChar, ' ');
                    }
                    catch (Exception)
                    {
                        // Ignore this Exception...
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "removeSpecialChars_forStandardAnalyzer", ex);
            }
            finally
            {
                // Drops the local array reference once the replacements are done; the returned
                // string does not depend on it.
                str_SpecialChars = null;
            }
            return nonSpecialChars;
        }
    }

    /// <summary>
    /// Kind of match a token can carry; Nothing has the same value 0 as None, so the two names
    /// compare equal.
    /// </summary>
    public enum RegularExpressionTemplate
    {
        None,
        StartsWith,
        EndsWith,
        Contains,
        Nothing = None,
    }

    /// <summary>
    /// Search kinds a token can carry; StandardSearch is an alias for GeneralSearch with value 0,
    /// the default set on each token.
    /// </summary>
    public enum SearchMode
    {
        GeneralSearch,
        RegularExpressionSearch,
        WildcardSearch,
        FuzzySearch,
        StemSearch,
        ProximitySearch,
        StandardSearch = GeneralSearch
    }
}
