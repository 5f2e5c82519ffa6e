/*
 * Helpers behind the HTML export of mail items: they build a usable destination path, convert
 * whole message files to HTML through an external converter, and assemble HTML table rows for
 * properties, recurrence data, custom properties and attachment links. A destination path is
 * cleaned of invalid characters, shortened by cutting the file name once it passes
 * MessageClass.LongFilePathLimit, and moved into an issue folder when it still does not fit or its
 * folder is missing. GetNewFileName appends "(n)" to pick a free name, and the write helpers call
 * it under m_Lock so that checking a name and creating the file happen together. convertToHtml
 * also serializes across all instances on the static m_objLock, and on a nearly full drive it
 * raises eDriveFullInfo and waits on m_objAutoReset until a subscriber sets it. Most methods catch
 * every exception, log it through MessageClass.ObjLogger and return null, false or a partly built
 * value instead of throwing.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Support;
using log4net;
using log4net.Config;
using MailConverter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DriveInfo = System.IO.DriveInfo;

namespace HtmlWriter
{
	internal class Methods
	{
		/// <summary>
		/// One entry read from the property XML file: Name is the dictionary key, DisplayName
		/// becomes the row caption, and ShowInHtml is loaded from the ShowInPDF attribute.
		/// </summary>
		internal class PropertyDetails
		{
			public string Name;

			public string DisplayName;

			public bool ShowInHtml;

			public PropertyDetails()
			{
				// Visible by default. GetPropertyDetailsFromXMLFile overwrites this with the
				// parsed attribute value, so a loaded entry is true only when that attribute
				// parses as true.
				ShowInHtml = true;
			}
		}

		/// <summary>
		/// Signature of the handler that convertToHtml raises on its own thread when the
		/// destination drive has under 10 MB free.
		/// </summary>
		public delegate void ExportDriveFullInfo();

		private const string CLASS_NAME = "Methods";

		/// <summary>
		/// Static, so it is shared by every instance: convertToHtml holds it while it picks an
		/// output name and runs the converter, and so only one such conversion runs at a time in
		/// the process.
		/// </summary>
		public static object m_objLock;

		/// <summary>
		/// Per-instance lock guarding GetNewFileName, WriteStringToFile and SaveAttachmentToDisk.
		/// C# locks are reentrant on the same thread, so WriteStringToFile can call GetNewFileName
		/// while already holding it.
		/// </summary>
		private object m_Lock;

		/// <summary>
		/// Public so a drive-full handler can call Set on it; convertToHtml blocks on WaitOne with
		/// no timeout after raising the event, and only a Set releases it.
		/// </summary>
		public AutoResetEvent m_objAutoReset;

		private ExportDriveFullInfo m_DriveFullInfo;
		/// <summary>
		/// Accessors are marked Synchronized, which for instance members locks on this object, so
		/// adding and removing handlers from different threads do not interleave.
		/// </summary>
		public event ExportDriveFullInfo eDriveFullInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			add
			{
				this.m_DriveFullInfo += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			remove
			{
				this.m_DriveFullInfo -= value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Methods()
		{
			m_objLock = new object();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Methods()
		{
			m_Lock = new object();
			// Loads log4net settings from the application configuration file; this runs again for
			// every new instance.
			XmlConfigurator.Configure();
			// Created unsignaled, so the first WaitOne in convertToHtml waits for a handler's Set.
			m_objAutoReset = new AutoResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void createCSSFile(string path)
		{
			// Style sheet with one selector for each header row, caption and text cell of the
			// exported mail; only the body font is filled in. It is written without overwrite, so
			// an mc.css already in the application folder is kept, together with any edits made to
			// it.
			string strCSSContent = "body {\r\n  font-family: Calibri, Sans-serif;\r\n}\r\nhr {\r\n  \r\n}\r\n#header_table, #image_table {\r\n\r\n}\r\n#empty_cell {\r\n\r\n}\r\n#from_row, #header_row_odd {\r\n  \r\n}\r\n#to_row, #header_row_even {\r\n\r\n}\r\n#cc_row {\r\n\r\n}\r\n#bcc_row {\r\n\r\n}\r\n#date_row {\r\n\r\n}\r\n#subject_row {\r\n\r\n}\r\n#attach_row {\r\n\r\n}\r\n#from_caption, #to_caption, #cc_caption, #bcc_caption, #date_caption, #subject_caption, #attach_caption {\r\n\r\n}\r\n#from_text, #to_text, #cc_text, #bcc_text, #date_text, #subject_text, #attach_text {\r\n\r\n}\r\n#msg_body {\r\n\r\n}\r\n#attach_table {\r\n\r\n}";
			CreateFile(path, strCSSContent, OverwriteFileIfExists: false);
		}

		/// <summary>
		/// Writes Contents as text to FilePath. With OverwriteFileIfExists false, an existing file
		/// is left untouched and nothing is written; errors such as a missing folder are logged and
		/// not rethrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void CreateFile(string FilePath, string Contents, bool OverwriteFileIfExists)
		{
			try
			{
				if (OverwriteFileIfExists)
				{
					File.WriteAllText(FilePath, Contents);
				}
				else if (!File.Exists(FilePath))
				{
					File.WriteAllText(FilePath, Contents);
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->CreateFile :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			finally
			{
				FilePath = null;
				Contents = null;
			}
		}

		/// <summary>
		/// Returns a path that fits the length limit, or the input unchanged when it is null or
		/// empty, already short enough, or when any step throws. If the target folder exists, an
		/// over-limit path is first shortened in place by cutting the file name. Only if that is
		/// still too long and ShortFolderPath is given is the file moved into the issue folder. A
		/// missing target folder, or SaveFileDirectlyInShortFolderPath being true, always sends the
		/// path through ProcessLongPath, whatever its length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath, bool SaveFileDirectlyInShortFolderPath)
		{
			bool isLongFilePath = false;
			string strOrignalFilePath = DestinationFilePath;
			string strResult = null;
			string strFileName = null;
			string strExtension = null;
			string strFolderPath = null;
			try
			{
				if (!string.IsNullOrEmpty(strOrignalFilePath))
				{
					if (!SaveFileDirectlyInShortFolderPath)
					{
						if (CheckIfFolderIsPresent(DestinationFilePath))
						{
							strFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
							strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
							// A name with no '.' makes LastIndexOf return -1 and Substring throw;
							// the catch then returns the original path.
							strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
							strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
							isLongFilePath = IsLongFilePath(DestinationFilePath);
							if (isLongFilePath)
							{
								string shortFilePath = GetShortFilePath(strFolderPath, strFileName, strExtension);
								if (IsLongFilePath(shortFilePath))
								{
									if (!string.IsNullOrEmpty(ShortFolderPath))
									{
										// ProcessLongPath receives the full original path, not the
										// truncated one, because it takes the name from the last
										// segment and finds a free copy of it in the issue folder.
										DestinationFilePath = ProcessLongPath(ShortFolderPath, DestinationFilePath, strExtension);
									}
									else
									{
										// Without a ShortFolderPath there is nowhere to move the
										// file, so the truncated path is returned even though it
										// is still over the limit.
										DestinationFilePath = shortFilePath;
									}
								}
								else
								{
									DestinationFilePath = shortFilePath;
								}
							}
						}
						else
						{
							// Same extension split as above; here it is needed only because
							// ProcessLongPath re-appends the extension after shortening.
							string extension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
							DestinationFilePath = ProcessLongPath(ShortFolderPath, DestinationFilePath, extension);
						}
					}
					else
					{
						string extension2 = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
						DestinationFilePath = ProcessLongPath(ShortFolderPath, DestinationFilePath, extension2);
					}
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			strResult = DestinationFilePath;
			return strResult;
		}

		/// <summary>
		/// Resolves the folder for files whose paths cannot be used where requested. With no
		/// ShortFolderPath it returns the destination's own parent folder and creates nothing.
		/// Otherwise it ensures ShortFolderPath\IssueFileFolderName exists and returns it. TrimEnd
		/// keeps a trailing backslash from doubling, so "E:\s\" and "E:\s" both give "E:\s\" plus
		/// the folder name. It returns null if creating the folder fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string CreateIssueFileFolder(string ShortFolderPath, string DestinationFilePath)
		{
			string strIssueFolderPath = null;
			try
			{
				if (string.IsNullOrEmpty(ShortFolderPath))
				{
					// A destination without any backslash makes Substring throw here, and the
					// method then returns null.
					ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
				}
				else if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName))
				{
					Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName);
					ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
				}
				else
				{
					ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
				}
				strIssueFolderPath = ShortFolderPath;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->CreateIssueFileFolder :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			finally
			{
				DestinationFilePath = null;
			}
			return strIssueFolderPath;
		}

		/// <summary>
		/// Shortens by dropping characters from the end of the name stem until folder + "\" + stem
		/// is at most 241 characters, then appends the extension. Example: a 200-character folder
		/// and a 60-character stem give a 261-character stem path, and twenty passes cut the stem
		/// to 40 characters, so the result is 241 characters plus the extension. Paths whose full
		/// length is within LongFilePathLimit come back unchanged. The stem never drops below one
		/// character, so a folder path that is already too long still yields an over-limit result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetShortFilePath(string ShortFolderPath, string FileNameWithoutExtension, string FileExtension)
		{
			string strFullPath = null;
			string strShortPath = null;
			int intNameLength;
			try
			{
				strFullPath = ShortFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension + FileExtension;
				strShortPath = ShortFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension;
				intNameLength = FileNameWithoutExtension.Length;
				if (strFullPath.Length > MessageClass.LongFilePathLimit)
				{
					while (strShortPath.Length > 241)
					{
						if (intNameLength == 1)
						{
							break;
						}
						// Each pass cuts from the original stem, using the counter, rather than
						// from the previous result; the two agree because the counter drops by
						// exactly one per pass.
						strShortPath = ShortFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension.Substring(0, intNameLength - 1);
						intNameLength--;
					}
				}
				strShortPath += FileExtension;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->GetShortFilePath :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			finally
			{
				ShortFolderPath = null;
				FileNameWithoutExtension = null;
				FileExtension = null;
			}
			return strShortPath;
		}

		/// <summary>
		/// Checks all three inputs without stopping at the first failure, so every missing value
		/// gets its own log line before false is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem)
		{
			bool result = true;
			try
			{
				if (string.IsNullOrEmpty(DestinationFolderPath))
				{
					MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestinationFolderPath_Is_Null);
					result = false;
				}
				if (string.IsNullOrEmpty(DestinationFileName))
				{
					MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestFileName_Is_Null);
					result = false;
				}
				if (objGenericMsgItem == null)
				{
					MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_GenericMsgClassObj_Is_Null);
					result = false;
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->ValidateParameters :: ", exception);
				MessageClass.ObjLogger.Error("Stack Trace :: " + exception.StackTrace);
			}
			finally
			{
				DestinationFolderPath = null;
				DestinationFileName = null;
				objGenericMsgItem = null;
			}
			return result;
		}

		/// <summary>
		/// Keeps everything before the first backslash, such as "C:", untouched so the drive colon
		/// survives, and replaces invalid path characters plus * " ? / &gt; &lt; : in the rest with
		/// '_'. Example: "C:\a:b\c?.msg" becomes "C:\a_b\c_.msg". A path with no backslash makes
		/// the first Substring throw, so both parts stay null and the concatenation returns an
		/// empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RemoveInvalidCharsFromFilePath(string p_strFilePath)
		{
			string strRoot = null;
			string strRest = null;
			try
			{
				strRoot = p_strFilePath.Substring(0, p_strFilePath.IndexOf("\\", 0));
				strRest = p_strFilePath.Substring(p_strFilePath.IndexOf("\\", 0));
				char[] invalidPathChars = Path.GetInvalidPathChars();
				foreach (char c in invalidPathChars)
				{
					strRest = strRest.Replace(c, '_');
				}
				// Path.GetInvalidPathChars does not list these characters, but they are still not
				// allowed in folder or file names, so they are replaced explicitly.
				strRest = strRest.Replace("*", "_");
				strRest = strRest.Replace("\"", "_");
				strRest = strRest.Replace("?", "_");
				strRest = strRest.Replace("/", "_");
				strRest = strRest.Replace(">", "_");
				strRest = strRest.Replace("<", "_");
				strRest = strRest.Replace(":", "_");
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFilePath :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace ::" + exception.StackTrace);
			}
			return strRoot + strRest;
		}

		/// <summary>
		/// Produces the final output path and reports through FileNameChanged whether it differs
		/// from the requested one. It first cleans the path, then splits it into folder, file name,
		/// extension and a cleaned stem (outer spaces and dots trimmed, invalid file-name
		/// characters replaced). That cleaned stem is used only when the name has to be shortened.
		/// If an exception occurs before a path is built, the method returns an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetValidPathName(string DestinationFolderPath, string DestinationFilePath, string ShortFolderPath, bool SaveFileDirectlyInShortFolderPath, out bool FileNameChanged)
		{
			string strExtension = string.Empty;
			string strFileName = string.Empty;
			string strNameWithoutExtension = string.Empty;
			string strValidPath = string.Empty;
			string strFolderPath = string.Empty;
			FileNameChanged = false;
			try
			{
				DestinationFilePath = RemoveInvalidCharsFromFilePath(DestinationFilePath);
				// Splits on the last '.' of the whole path, so a dot inside a folder name is
				// picked up when the file name itself has no extension.
				strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf("."));
				strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
				strFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"));
				strNameWithoutExtension = strFileName.Substring(0, strFileName.LastIndexOf('.')).Trim();
				strNameWithoutExtension = strNameWithoutExtension.Trim('.');
				strNameWithoutExtension = RemoveInvalidCharsFromFileName(strNameWithoutExtension);
				if (strExtension.ToLower() == ".html" || strExtension.ToLower() == ".htm")
				{
					// Either branch gives the folder joined with the file name as it came out of
					// RemoveInvalidCharsFromFilePath.
					strValidPath = strFolderPath + "\\" + strFileName;
				}
				else
				{
					strValidPath = strFolderPath + "\\" + strFileName;
				}
				if (!SaveFileDirectlyInShortFolderPath)
				{
					if (CheckIfFolderIsPresent(strValidPath))
					{
						string strOriginalPath = strValidPath;
						if (IsLongFilePath(strValidPath))
						{
							FileNameChanged = true;
							strValidPath = GetShortFilePath(strFolderPath, strNameWithoutExtension, strExtension);
							// Still too long after cutting the stem, which happens when the folder
							// path alone takes up nearly the whole limit.
							if (IsLongFilePath(strValidPath))
							{
								if (!string.IsNullOrEmpty(ShortFolderPath))
								{
									strValidPath = ProcessLongPath(ShortFolderPath, strFolderPath + "\\" + strFileName, strExtension);
								}
								else
								{
									ExportFileInfo exportFileInfo = new ExportFileInfo();
									exportFileInfo.OriginalFileName = strOriginalPath;
									// Without a ShortFolderPath, the truncated path is returned as
									// it is, even though it remains over the limit.
									exportFileInfo.ChangedFileName = strValidPath;
								}
							}
						}
					}
					else
					{
						// A destination folder that does not exist sends the file to the issue
						// folder, whatever the length of its path.
						FileNameChanged = true;
						strValidPath = ProcessLongPath(ShortFolderPath, strFolderPath + "\\" + strFileName, strExtension);
					}
				}
				else
				{
					FileNameChanged = true;
					strValidPath = ProcessLongPath(ShortFolderPath, strFolderPath + "\\" + strFileName, strExtension);
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return strValidPath;
		}

		/// <summary>
		/// True only when the parent folder of the given file path exists. A path without any
		/// backslash throws inside Substring and is reported as false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckIfFolderIsPresent(string DestinationFilePath)
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrEmpty(DestinationFilePath))
				{
					string path = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"));
					if (Directory.Exists(path))
					{
						result = true;
					}
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Moves a file name into the issue folder. The last path segment is taken as the name, a
		/// free "(n)" copy of it is found there, the result is stored in
		/// MessageClass.IssueFilePath, and the name stem is shortened with GetShortFilePath.
		/// Example: "D:\out\...\Report.html" with ShortFolderPath "E:\s", where Report.html already
		/// exists in the issue folder, gives "E:\s\&lt;IssueFileFolderName&gt;\Report(1).html". If
		/// anything throws, the input path is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ProcessLongPath(string ShortFolderPath, string FilePath, string Extension)
		{
			string result = null;
			string text = FilePath;
			try
			{
				ExportFileInfo exportFileInfo = new ExportFileInfo();
				exportFileInfo.OriginalFileName = text;
				ShortFolderPath = CreateIssueFileFolder(ShortFolderPath, text);
				result = text.Substring(text.LastIndexOf("\\") + 1).Trim();
				string newFileName;
				if (Extension.Equals(".html") || Extension.Equals(".htm"))
				{
					// IssueFilePath is a static member of MessageClass, so it holds the issue path
					// from the most recent call of any instance.
					MessageClass.IssueFilePath = ShortFolderPath + "\\" + result;
					newFileName = GetNewFileName(MessageClass.IssueFilePath);
					MessageClass.IssueFilePath = ShortFolderPath + "\\" + newFileName;
				}
				else
				{
					MessageClass.IssueFilePath = ShortFolderPath + "\\" + result;
					newFileName = GetNewFileName(MessageClass.IssueFilePath);
					MessageClass.IssueFilePath = ShortFolderPath + "\\" + newFileName;
				}
				string fileNameWithoutExtension = GetFileNameWithoutExtension(newFileName);
				// The extension of the free name is dropped and the Extension argument is appended
				// instead, so the argument decides the final extension.
				text = GetShortFilePath(ShortFolderPath, fileNameWithoutExtension, Extension);
				exportFileInfo.ChangedFileName = text;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return text;
		}

		/// <summary>
		/// Returns only the directory name, not a full path, with the lowest "(n)" suffix that does
		/// not yet exist. Example: with "Inbox" and "Inbox(1)" present it returns "Inbox(2)", and
		/// with no "Inbox" it returns "Inbox". The directory is not created here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetNewDirNameIfAlreadyExists(string DestinationDirectoryPath, string DirectoryName)
		{
			string strNewDirName = DirectoryName;
			try
			{
				int intCopyNo = 0;
				string strDirPath = DestinationDirectoryPath.TrimEnd('\\') + "\\" + DirectoryName;
				while (Directory.Exists(strDirPath))
				{
					intCopyNo++;
					strDirPath = DestinationDirectoryPath.TrimEnd('\\') + "\\" + DirectoryName + "(" + intCopyNo + ")";
				}
				if (intCopyNo == 0)
				{
					strNewDirName = DirectoryName;
				}
				else
				{
					strNewDirName = DirectoryName + "(" + intCopyNo + ")";
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			finally
			{
				DestinationDirectoryPath = null;
				DirectoryName = null;
			}
			return strNewDirName;
		}

		/// <summary>
		/// Entry point of the thread that convertToHtml starts when disk space is low. It calls
		/// every handler of eDriveFullInfo, and a handler has to Set m_objAutoReset to let the
		/// waiting conversion continue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void raiseEvent()
		{
			try
			{
				if (this.m_DriveFullInfo != null)
				{
					this.m_DriveFullInfo();
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->raiseEvent :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
		}

		/// <summary>
		/// Replaces each character from Path.GetInvalidFileNameChars, which includes both slashes
		/// and the colon, with '_'. For example, "a/b:c" becomes "a_b_c". For a null input the
		/// Replace call throws, and null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RemoveInvalidCharsFromFileName(string filename)
		{
			string strValidName = filename;
			try
			{
				char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
				for (int i = 0; i < invalidFileNameChars.Length; i++)
				{
					char oldChar = invalidFileNameChars[i];
					strValidName = strValidName.Replace(oldChar, '_');
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFileName :: ", exception);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			return strValidName;
		}

		/// <summary>
		/// Strictly longer than MessageClass.LongFilePathLimit counts as long, so a path of exactly
		/// the limit is accepted; null or empty input counts as not long.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool IsLongFilePath(string DestinationFilePath)
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > MessageClass.LongFilePathLimit)
				{
					result = true;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->IsLongFilePath :: ", e);
			}
			finally
			{
				DestinationFilePath = null;
			}
			return result;
		}

		/// <summary>
		/// Returns the combined folder path and sets FolderCreated to true both when the folder was
		/// created and when it already existed. Only a failure, such as an invalid name or missing
		/// access, leaves null and false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
		{
			string strResult = null;
			FolderCreated = false;
			try
			{
				string strFolderPath = Path.Combine(PathToCreateFolderIn, FolderName);
				if (!Directory.Exists(strFolderPath))
				{
					Directory.CreateDirectory(strFolderPath);
					strResult = strFolderPath;
					FolderCreated = true;
				}
				else
				{
					strResult = strFolderPath;
					FolderCreated = true;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->CreateFolder :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				PathToCreateFolderIn = null;
				FolderName = null;
			}
			return strResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string getApplicationPath()
		{
			// This initial text is what comes back if finding the assembly's location throws.
			string text = "getApplicationPath";
			try
			{
				text = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->getApplicationPath :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return text;
		}

		/// <summary>
		/// Builds the option string passed to the converter. Each Show flag becomes either "-name"
		/// or "-name:off", "-sattach" is added only for separate attachment folders, and "
		/// -rfcheaders" only when RFC headers are requested. Page settings and "-Head:off
		/// -Foot:off" are always fixed. Example: "-c HTML" with every Show flag true except RFC
		/// headers, and no separate folder, gives "-c HTML -sender -rcpt -cc -date -attach -subject
		/// -images - msg -ps A4 -po Landscape -Head:off -Foot:off".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetOptionStringForPDFFormat(string ConversionFormat, bool ShowSender, bool ShowReceiver, bool ShowCC, bool ShowSubject, bool ShowDate, bool ShowAttach, bool ShowImages, bool ShowRfcHeaders, bool CreateSeperateFolderForAttachments)
		{
			string result = null;
			string strSender = null;
			string strRcpt = null;
			string strCC = null;
			string strDate = null;
			string strAttach = null;
			string strSubject = null;
			string strImages = null;
			string strHead = null;
			string strFoot = null;
			string strRfcHeaders = null;
			bool blShowHead = false;
			bool blShowFoot = false;
			string strSeparateAttach = null;
			try
			{
				if (!ShowSender)
				{
					strSender = "-sender:off";
				}
				else
				{
					strSender = "-sender";
				}
				if (!ShowReceiver)
				{
					strRcpt = "-rcpt:off";
				}
				else
				{
					strRcpt = "-rcpt";
				}
				if (!ShowCC)
				{
					strCC = "-cc:off";
				}
				else
				{
					strCC = "-cc";
				}
				if (!ShowDate)
				{
					strDate = "-date:off";
				}
				else
				{
					strDate = "-date";
				}
				if (!ShowAttach)
				{
					strAttach = "-attach:off";
				}
				else
				{
					strAttach = "-attach";
				}
				if (CreateSeperateFolderForAttachments)
				{
					strSeparateAttach = "-sattach";
				}
				if (!ShowSubject)
				{
					strSubject = "-subject:off";
				}
				else
				{
					strSubject = "-subject";
				}
				if (!ShowImages)
				{
					strImages = "-images:off";
				}
				else
				{
					strImages = "-images";
				}
				if (!ShowRfcHeaders)
				{
					strRfcHeaders = "";
				}
				else
				{
					strRfcHeaders = " -rfcheaders";
				}
				// blShowHead and blShowFoot are never set to true, and both branches give the same
				// text, so header and footer are always passed as off.
				if (!blShowHead)
				{
					strHead = "-Head:off";
				}
				else
				{
					strHead = "-Head:off";
				}
				if (!blShowFoot)
				{
					strFoot = "-Foot:off";
				}
				else
				{
					strFoot = "-Foot:off";
				}
				if (!CreateSeperateFolderForAttachments)
				{
					result = ConversionFormat + " " + strSender + " " + strRcpt + " " + strCC + " " + strDate + " " + strAttach + " " + strSubject + " " + strImages + " - msg" + strRfcHeaders + " -ps A4 -po Landscape " + strHead + " " + strFoot;
				}
				else
				{
					// Same layout as above with "-sattach" placed between the attach and subject
					// options.
					result = ConversionFormat + " " + strSender + " " + strRcpt + " " + strCC + " " + strDate + " " + strAttach + " " + strSeparateAttach + " " + strSubject + " " + strImages + " - msg" + strRfcHeaders + " -ps A4 -po Landscape " + strHead + " " + strFoot;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetOptionStringForPDFFormat :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				strSender = null;
				strRcpt = null;
				strCC = null;
				strDate = null;
				strAttach = null;
				strSubject = null;
				strImages = null;
				strHead = null;
				strFoot = null;
				strRfcHeaders = null;
			}
			return result;
		}

		/// <summary>
		/// Returns true when the file was deleted, did not exist, or the path was empty; false only
		/// when File.Delete throws, for example on a locked or read-only file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool DeleteFile(string FilePath)
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrEmpty(FilePath))
				{
					if (File.Exists(FilePath))
					{
						File.Delete(FilePath);
						result = true;
					}
					else
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->DeleteFile :: ", e);
				MessageClass.ObjLogger.Error("StackTrace ::" + e.StackTrace);
			}
			finally
			{
				FilePath = null;
			}
			return result;
		}

		/// <summary>
		/// Uses FullName when it is set. Otherwise it joins Title, FirstName, MiddleName, LastName
		/// and Suffix, putting a space before each part after Title. For example, FirstName "Ann"
		/// and LastName "Lee" with no Title give " Ann Lee", with the leading space, and a contact
		/// with no name parts gives an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetContactFileName(ContactItem contactObj)
		{
			string result = null;
			try
			{
				if (string.IsNullOrEmpty(contactObj.FullName))
				{
					string text = "";
					if (!string.IsNullOrEmpty(contactObj.Title))
					{
						text += contactObj.Title;
					}
					if (!string.IsNullOrEmpty(contactObj.FirstName))
					{
						text = text + " " + contactObj.FirstName;
					}
					if (!string.IsNullOrEmpty(contactObj.MiddleName))
					{
						text = text + " " + contactObj.MiddleName;
					}
					if (!string.IsNullOrEmpty(contactObj.LastName))
					{
						text = text + " " + contactObj.LastName;
					}
					if (!string.IsNullOrEmpty(contactObj.Suffix))
					{
						text = text + " " + contactObj.Suffix;
					}
					result = text;
				}
				else
				{
					result = contactObj.FullName;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetContactFileName :: ", e);
				MessageClass.ObjLogger.Error("StackTrace ::" + e.StackTrace);
			}
			finally
			{
				contactObj = null;
			}
			return result;
		}

		/// <summary>
		/// Converts a message file to "&lt;DestinationFolderPath&gt;\&lt;name&gt;.html" through the
		/// converter component and returns whether it succeeded. The out parameter holds the path
		/// actually used, which may have a "(n)" suffix. The step order matters: the source must
		/// exist, mc.css is ensured and passed with -css only if it exists, and the options come
		/// from the flags in objParams. Name picking and conversion then run under the static
		/// m_objLock so two threads cannot choose the same free name. Success needs both an output
		/// file and an empty ErrorMessage from the converter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool convertToHtml(string SourceFilePath, TORTEZA.Writer.CreateParams objParams, out string DestinationHtmlFilePath)
		{
			string text = "";
			string text2 = "-c HTML";
			DestinationHtmlFilePath = null;
			MailConverterX mailConverterX = null;
			try
			{
				if (!File.Exists(SourceFilePath))
				{
					MessageClass.ObjLogger.Error("Methods->convertToHtml :: " + MessageClass.ErrMsg_SourceFile_Not_Exists + " :: " + SourceFilePath);
					return false;
				}
				// A null objParams throws here, and the outer catch returns false.
				DestinationHtmlFilePath = objParams.DestinationFolderPath.TrimEnd('\\') + "\\" + objParams.DestinationFileNameWithoutExtension + ".html";
				mailConverterX = new MailConverterXClass();
				string path = Path.Combine(getApplicationPath(), "mc.css");
				createCSSFile(path);
				string param;
				if (File.Exists(path))
				{
					param = " -css \"" + path + "\"";
				}
				else
				{
					param = "";
				}
				text = GetOptionStringForPDFFormat(text2, objParams.ShowSender, objParams.ShowReceiver, objParams.ShowCC, objParams.ShowSubject, objParams.ShowDate, objParams.ShowAttachment, objParams.ShowImages, objParams.ShowRfcHeaders, objParams.CreateSeperateFolderForAttachment);
				try
				{
					lock (m_objLock)
					{
						// The free name is chosen inside the lock, so no other conversion can
						// create that file between the check and Convert.
						DestinationHtmlFilePath = GetNewFilePathIfFileAlreadyExists(DestinationHtmlFilePath);
						string text3 = DestinationHtmlFilePath.Substring(0, DestinationHtmlFilePath.LastIndexOf("\\"));
						if (Directory.Exists(text3))
						{
							mailConverterX.Convert(SourceFilePath, DestinationHtmlFilePath, text + param);
							if (!File.Exists(DestinationHtmlFilePath))
							{
								return false;
							}
						}
						else
						{
							mailConverterX.Convert(SourceFilePath, DestinationHtmlFilePath, text + param);
							if (!File.Exists(DestinationHtmlFilePath))
							{
								return false;
							}
						}
					}
				}
				catch (IOException ex)
				{
					DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(DestinationHtmlFilePath));
					// AvailableFreeSpace is in bytes; integer division by 1048576 gives whole
					// mebibytes before the float conversion, so 9.9 MiB free counts as 9 and
					// triggers the drive-full path.
					float num = driveInfo.AvailableFreeSpace / 1048576;
					if (num < 10f)
					{
						Thread thread = new Thread(raiseEvent);
						thread.Start();
						// Blocks until a drive-full handler calls Set; Reset afterwards clears any
						// further Set made in the meantime, so the next low-disk wait blocks
						// again.
						m_objAutoReset.WaitOne();
						m_objAutoReset.Reset();
						DestinationHtmlFilePath = GetNewFilePathIfFileAlreadyExists(DestinationHtmlFilePath);
						// This single retry runs outside m_objLock, and its outcome is judged only
						// by the ErrorMessage check below, not by whether the file exists.
						mailConverterX.Convert(SourceFilePath, DestinationHtmlFilePath, text + param);
					}
					else
					{
						MessageClass.ObjLogger.Error("Methods->convertToHtml :: " + ex.Message);
						MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
						return false;
					}
				}
				// A non-empty ErrorMessage counts as failure even when the converter did write an
				// output file.
				if (!string.IsNullOrEmpty(mailConverterX.ErrorMessage))
				{
					MessageClass.ObjLogger.Error("PDFManager Class -> ConvertFileToPDF :: " + mailConverterX.ErrorMessage);
					return false;
				}
				return true;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("PDFManager Class -> ConvertFileToPDF :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
				return false;
			}
			finally
			{
				mailConverterX = null;
				objParams = null;
				SourceFilePath = null;
			}
		}

		/// <summary>
		/// Returns the full path with a free "(n)" name in the same folder, for example
		/// "D:\o\Mail(1).html" when "D:\o\Mail.html" exists. If the suffix pushes the path over
		/// LongFilePathLimit, the suffixed stem loses as many characters from its end as the suffix
		/// added, and GetNewFileName is run again on that trimmed name. On failure it returns null
		/// or the part built so far.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
		{
			string strNewFilePath = null;
			try
			{
				string strNewFileName = GetNewFileName(DestinationFilePath);
				strNewFilePath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
				strNewFilePath = strNewFilePath + "\\" + strNewFileName;
				if (IsLongFilePath(strNewFilePath))
				{
					strNewFileName = TrimNCharsInFileName(strNewFileName, strNewFilePath.Length - DestinationFilePath.Length);
					strNewFilePath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
					strNewFilePath = strNewFilePath + "\\" + strNewFileName;
					strNewFileName = GetNewFileName(strNewFilePath);
					strNewFilePath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
					strNewFilePath = strNewFilePath + "\\" + strNewFileName;
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("PDFManagerClass -> GetNewFilePathIfFileAlreadyExists :: " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return strNewFilePath;
		}

		/// <summary>
		/// Drops NumOfCharsToTrim characters from the end of the name stem and keeps the extension,
		/// so "Report(1).html" with 3 becomes "Report.html". A name without a '.' or a count larger
		/// than the stem makes Substring throw, and null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string TrimNCharsInFileName(string FileName, int NumOfCharsToTrim)
		{
			string strTrimmedName = null;
			try
			{
				if (!string.IsNullOrEmpty(FileName))
				{
					string strExtension = FileName.Substring(FileName.LastIndexOf('.'));
					strTrimmedName = FileName.Substring(0, FileName.LastIndexOf('.'));
					strTrimmedName = strTrimmedName.Substring(0, strTrimmedName.Length - NumOfCharsToTrim) + strExtension;
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods -> TrimNCharsInFileName :: Error due to  " + exception.Message);
				MessageClass.ObjLogger.Error("Stack Strace :: " + exception.StackTrace);
			}
			return strTrimmedName;
		}

		/// <summary>
		/// Takes the text after the last backslash and removes only the last extension, so
		/// "C:\a\b.tar.gz" gives "b.tar". A bare name also works, because LastIndexOf returns -1
		/// and the Substring starts at 0; a name without a dot comes back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetFileNameWithoutExtension(string FilePath)
		{
			string result = null;
			try
			{
				if (!string.IsNullOrEmpty(FilePath))
				{
					result = FilePath.Substring(FilePath.LastIndexOf('\\') + 1);
					if (result.Contains("."))
					{
						result = result.Substring(0, result.LastIndexOf('.'));
					}
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->GetFileNameWithoutExtension :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Parses the RTF with the RTF interpreter library and converts the whole document to HTML
		/// markup; any parse or convert failure is logged and null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string ConvertRtfToHtml(string RtfScript)
		{
			IRtfDocument rtfDocument = null;
			RtfHtmlConvertSettings rtfHtmlConvertSettings = null;
			RtfHtmlConverter rtfHtmlConverter = null;
			string result = null;
			try
			{
				if (!string.IsNullOrEmpty(RtfScript))
				{
					// Embedded NUL characters are removed before parsing; the rest of the RTF is
					// passed on unchanged.
					RtfScript = RtfScript.Replace("\0", "");
				}
				rtfDocument = RtfInterpreterTool.BuildDoc(RtfScript);
				rtfHtmlConvertSettings = new RtfHtmlConvertSettings();
				// ConvertScope All asks the converter for the full HTML document rather than only
				// a fragment of the content.
				rtfHtmlConvertSettings.ConvertScope = RtfHtmlConvertScope.All;
				rtfHtmlConverter = new RtfHtmlConverter(rtfDocument, rtfHtmlConvertSettings);
				result = rtfHtmlConverter.Convert();
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->ConvertRtfToHtml :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				rtfDocument = null;
				rtfHtmlConvertSettings = null;
				rtfHtmlConverter = null;
				RtfScript = null;
			}
			return result;
		}

		/// <summary>
		/// Turns the appointment kind into display text; a value not covered by the switch gives
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetAppointmentString(AppoinmentType objAppointment)
		{
			string result = null;
			try
			{
				switch (objAppointment)
				{
				case AppoinmentType.Appoinemnt:
					result = "Appoinment";
					break;
				case AppoinmentType.Reminder:
					result = "Reminder";
					break;
				case AppoinmentType.Anniversery:
					result = "Anniversary";
					break;
				case AppoinmentType.AllDayEvent:
					result = "All day event";
					break;
				case AppoinmentType.Meeting:
					result = "Meeting";
					break;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetAppointmentString :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Joins the file names of attachments that have one, each prefixed with ", ". Trim runs
		/// before Trim(','), so only the leading comma is removed: two files "a.txt" and "b.pdf"
		/// give " a.txt, b.pdf" with the leading space kept. Null or empty input gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetAttachmentNames(ArrayList Attachments)
		{
			string text = null;
			try
			{
				if (Attachments != null && Attachments.Count > 0)
				{
					foreach (Attachment attachment in Attachments)
					{
						if (attachment != null && !string.IsNullOrEmpty(attachment.FileName))
						{
							text = text + ", " + attachment.FileName;
						}
					}
				}
				if (!string.IsNullOrEmpty(text))
				{
					text = text.Trim();
					text = text.Trim(',');
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetAttachments :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				Attachments = null;
			}
			return text;
		}

		/// <summary>
		/// Only the value 1 reads as "Busy"; 0, negative numbers and any other value read as
		/// "Free".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetBusyString(int Busy)
		{
			string strBusy = Busy.ToString();
			if (strBusy != null && strBusy == "1")
			{
				return "Busy";
			}
			return "Free";
		}

		/// <summary>
		/// Maps 0, 1 and 2 to Low, Normal and High; any other number gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetImportanceString(int p_Importance)
		{
			string result = null;
			try
			{
				string text = p_Importance.ToString();
				if (text != null)
				{
					switch (text)
					{
					case "0":
						result = "Low";
						break;
					case "1":
						result = "Normal";
						break;
					case "2":
						result = "High";
						break;
					}
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetImportanceString :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so the input must already be the lower-cased full
		/// type name; anything else returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetIPMClassString(string Type)
		{
			string text = Type;
			if (text != null)
			{
				switch (text)
				{
				case "torteza.sysmessagingitems.appointmentitem":
					return "AppointmentItem";
				case "torteza.sysmessagingitems.contactitem":
					return "ContactItem";
				case "torteza.sysmessagingitems.journalitem":
					return "JournalItem";
				case "torteza.sysmessagingitems.mail":
					return "MailItem";
				case "torteza.sysmessagingitems.noteitem":
					return "StickyNoteItem";
				case "torteza.sysmessagingitems.taskitem":
					return "TaskItem";
				}
			}
			return null;
		}

		/// <summary>
		/// Maps 0 to 4 onto the five recurrence kinds; any other number falls through to null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetRecurrenceTypeString(int RecurrenceType)
		{
			try
			{
				string text = RecurrenceType.ToString();
				if (text != null)
				{
					switch (text)
					{
					case "0":
						return "Daily";
					case "1":
						return "Weekly";
					case "2":
						return "Monthly";
					case "3":
						return "Yearly";
					case "4":
						return "Custom";
					}
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetRecurrenceTypeString :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			return null;
		}

		/// <summary>
		/// Adds a row for each field of every recurrence pattern that is set, taking captions from
		/// dict_PropertyDetails. Every key used here must be present, because a missing key throws
		/// KeyNotFoundException, which stops all rows after it. ShowInHtml is not checked, and
		/// empty values are skipped by AppendPropertyNameAndValue. RepeatDates is added once for
		/// each pattern that is set, so it appears more than once when several patterns are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AppendRecurrenceProperties(Recurrence rec, ref StringBuilder sb, Dictionary<string, PropertyDetails> dict_PropertyDetails)
		{
			Custom customRecurrence = null;
			Daily dailyRecurrence = null;
			Monthly monthlyRecurrence = null;
			Weekly weeklyRecurrence = null;
			Yearly yearlyRecurrence = null;
			try
			{
				if (rec != null)
				{
					if (rec.CustomRecurrence != null)
					{
						customRecurrence = rec.CustomRecurrence;
						AppendPropertyNameAndValue(dict_PropertyDetails["Duration"].DisplayName, customRecurrence.Duration, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatEndDates"].DisplayName, customRecurrence.RepeatEndDates, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatStartDates"].DisplayName, customRecurrence.RepeatStartDates, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
					}
					if (rec.DailyRecurrence != null)
					{
						dailyRecurrence = rec.DailyRecurrence;
						AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, dailyRecurrence.Interval, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, dailyRecurrence.NoEndDate, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, dailyRecurrence.Occurrence, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, dailyRecurrence.RepeatforUnit, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
					}
					if (rec.MonthlyRecurrence != null)
					{
						monthlyRecurrence = rec.MonthlyRecurrence;
						AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, monthlyRecurrence.DayOfMonth, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, monthlyRecurrence.Interval, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, monthlyRecurrence.NoEndDate, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, monthlyRecurrence.Occurrence, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, monthlyRecurrence.RecSubType.ToString(), ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, monthlyRecurrence.RepeatforUnit, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Week_Day"].DisplayName, monthlyRecurrence.Week_Day, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
					}
					// Added whenever rec is not null, whichever pattern is set, so this row always
					// falls between the monthly and weekly rows.
					MoveRecurrence moveRecurrence = rec.MoveRecurrence;
					AppendPropertyNameAndValue(dict_PropertyDetails["MoveRecurrence"].DisplayName, moveRecurrence.ToString(), ref sb);
					if (rec.WeeklyRecurrence != null)
					{
						weeklyRecurrence = rec.WeeklyRecurrence;
						AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, weeklyRecurrence.Interval, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, weeklyRecurrence.NoEndDate, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, weeklyRecurrence.Occurrence, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, weeklyRecurrence.RepeatforUnit, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["WeekDays"].DisplayName, weeklyRecurrence.WeekDays, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
					}
					if (rec.YearlyRecurrence != null)
					{
						yearlyRecurrence = rec.YearlyRecurrence;
						AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, yearlyRecurrence.DayOfMonth, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, yearlyRecurrence.Interval, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["MonthOfYearEnum"].DisplayName, yearlyRecurrence.MonthOfYearEnum.ToString(), ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, yearlyRecurrence.NoEndDate, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, yearlyRecurrence.Occurrence, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, yearlyRecurrence.RecSubType.ToString(), ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, yearlyRecurrence.RepeatforUnit, ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["WeekDaysEnum"].DisplayName, yearlyRecurrence.WeekDaysEnum.ToString(), ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["WeekEnum"].DisplayName, yearlyRecurrence.WeekEnum.ToString(), ref sb);
						AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
					}
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->AppendRecurrenceProperties :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				rec = null;
				customRecurrence = null;
				dailyRecurrence = null;
				monthlyRecurrence = null;
				weeklyRecurrence = null;
				yearlyRecurrence = null;
				dict_PropertyDetails = null;
			}
		}

		/// <summary>
		/// Saves each attachment into a folder named after the HTML file's stem next to that file:
		/// "D:\out\Mail.html" uses "D:\out\Mail". It then adds one row with the caption and
		/// comma-separated links whose href is the full saved path. An attachment that fails to
		/// save is logged and left out without stopping the others. With no attachments, the row
		/// shows MessageClass.ValueNotSet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AppendHyperLink(string PropertyName, ArrayList Attachment, ref StringBuilder objStringBuilder, string DestinationHtmlFilePath, string TempStoragePath)
		{
			string strCells = null;
			string strLinks = null;
			string newFileName = null;
			string strHtmlFolderPath = null;
			string fileNameWithoutExtension = null;
			string fullFolderPath = null;
			bool FolderCreated = false;
			string FileToBeSaved = null;
			bool blSaved = false;
			try
			{
				if (Attachment != null && Attachment.Count > 0)
				{
					strHtmlFolderPath = DestinationHtmlFilePath.Substring(0, DestinationHtmlFilePath.LastIndexOf('\\'));
					strHtmlFolderPath = strHtmlFolderPath.TrimEnd('\\');
					fileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationHtmlFilePath);
					fullFolderPath = CreateFolder(strHtmlFolderPath, fileNameWithoutExtension, out FolderCreated);
					objStringBuilder.Append("<tr>");
					strCells = "<td nowrap><B>" + PropertyName + "</B></td><td>";
					foreach (Attachment item in Attachment)
					{
						try
						{
							// This name is only the link text; the saved file can carry a "(n)"
							// suffix that the text does not show.
							newFileName = GetFileNameWithExtension(item.FileName, item.Extension, item.IsEmbeded);
							blSaved = SaveAttachmentToDisk(item, fullFolderPath, TempStoragePath, out FileToBeSaved);
							if (blSaved && !string.IsNullOrEmpty(FileToBeSaved))
							{
								// Path and name are HTML-encoded, so quotes, ampersands and angle
								// brackets in file names cannot break the anchor markup.
								strLinks = strLinks + "  ,  <a href= '" + System.Net.WebUtility.HtmlEncode(FileToBeSaved) + "'>" + System.Net.WebUtility.HtmlEncode(newFileName) + "</a>";
							}
						}
						catch (Exception e)
						{
							MessageClass.ObjLogger.Error("Methods->AppendHyperLink :: while addting attachment hyperlink Message::" + e.Message);
						}
					}
					if (!string.IsNullOrEmpty(strLinks))
					{
						// Each link starts with "  ,  ", so trimming spaces and then commas
						// removes the separator before the first link.
						strLinks = strLinks.Trim();
						strLinks = strLinks.Trim(',');
					}
					strCells = strCells + strLinks + "</td>";
					objStringBuilder.Append(strCells);
					objStringBuilder.Append("</tr>");
				}
				else
				{
					objStringBuilder.Append("<tr>");
					strCells = "<td nowrap><B>" + PropertyName + "</B></td><td>" + MessageClass.ValueNotSet + "</td>";
					objStringBuilder.Append(strCells);
					objStringBuilder.Append("</tr>");
				}
			}
			catch (Exception e2)
			{
				MessageClass.ObjLogger.Error("Methods->AppendHyperLink :: ", e2);
				MessageClass.ObjLogger.Error("StackTrace :: " + e2.StackTrace);
			}
			finally
			{
				PropertyName = null;
				strCells = null;
				newFileName = null;
				strHtmlFolderPath = null;
				fileNameWithoutExtension = null;
				fullFolderPath = null;
			}
		}

		/// <summary>
		/// Closes a &lt;table&gt; that AddHtmlHeaderDetails does not open, so the caller has to
		/// open the table between the two calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AddHtmlFooterDetails(ref StringBuilder sb)
		{
			try
			{
				sb.Append("</table>");
				sb.Append("</html>");
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->AddHtmlFooterDetails :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
		}

		/// <summary>
		/// Opens the document and head; the style sheet is linked by the path as given, and only
		/// when that file exists at call time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AddHtmlHeaderDetails(string CSSFilePath, ref StringBuilder sb)
		{
			try
			{
				sb.Append("<html>");
				sb.Append("<head>");
				if (!string.IsNullOrEmpty(CSSFilePath) && File.Exists(CSSFilePath))
				{
					sb.Append("<link rel='stylesheet' type='text/css' href='" + CSSFilePath + "'>");
				}
				sb.Append("</head>");
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->AddHtmlHeaderDetails :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
		}

		/// <summary>
		/// Uses a WinForms RichTextBox to parse the RTF and read its plain text. If the RTF is
		/// rejected, the input string itself is returned, since result starts as RtfScript. The
		/// control is disposed in every case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetPlainTextFromRtfScript(string RtfScript)
		{
			string result = RtfScript;
			RichTextBox richTextBox = null;
			try
			{
				richTextBox = new RichTextBox();
				richTextBox.Rtf = RtfScript;
				result = richTextBox.Text;
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetPlainTextFromRtfScript :: ", e);
				MessageClass.ObjLogger.Error("StackTrace ::" + e.StackTrace);
			}
			finally
			{
				if (richTextBox != null)
				{
					richTextBox.Dispose();
				}
				richTextBox = null;
			}
			return result;
		}

		/// <summary>
		/// Reads a public property by name through reflection; the lookup is case-sensitive. It
		/// returns null when the property does not exist, and logs and returns null when the object
		/// is null or the getter throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal object GetFieldValue(object objectToCheck, string PropertyName)
		{
			object result = null;
			try
			{
				Type type = objectToCheck.GetType();
				if (type.GetProperty(PropertyName) != null)
				{
					result = type.GetProperty(PropertyName).GetValue(objectToCheck, null);
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetFieldValue :: ", e);
				MessageClass.ObjLogger.Error("StackTrace ::" + e.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Adds one "&lt;tr&gt;&lt;td
		/// nowrap&gt;&lt;B&gt;caption&lt;/B&gt;&lt;/td&gt;&lt;td&gt;value&lt;/td&gt;&lt;/tr&gt;"
		/// row, for example "Subject"/"Hi". Null or empty values add no row, and a DateTime goes
		/// through GetDateTimeValue, so DateTime.MinValue adds no row either. The caption is
		/// HTML-encoded, but the value goes in as given, so callers that need it encoded encode it
		/// first, as AppendCustomProperties does for strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AppendPropertyNameAndValue(string PropertyName, object objPropertyValue, ref StringBuilder objStringBuilder)
		{
			try
			{
				if (objPropertyValue != null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
				{
					string text = null;
					if (objPropertyValue != null && objPropertyValue.GetType().Name.Equals("DateTime"))
					{
						objPropertyValue = GetDateTimeValue((DateTime)objPropertyValue);
					}
					if (objPropertyValue != null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
					{
						text = Convert.ToString(objPropertyValue.ToString());
					}
					if (!string.IsNullOrEmpty(text))
					{
						objStringBuilder.Append("<tr>");
						text = "<td nowrap><B>" + System.Net.WebUtility.HtmlEncode(PropertyName) + "</B></td><td>" + text + "</td>";
						objStringBuilder.Append(text);
						objStringBuilder.Append("</tr>");
					}
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->AppendPropertyNameAndValue :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			finally
			{
				PropertyName = null;
				objPropertyValue = null;
			}
		}

		/// <summary>
		/// DateTime.MinValue is treated as "not set" and yields null; any other value is formatted
		/// with Convert.ToString, which uses the current culture.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetDateTimeValue(DateTime objDateTime)
		{
			string result = null;
			try
			{
				if (objDateTime == DateTime.MinValue)
				{
					result = null;
				}
				else
				{
					result = Convert.ToString(objDateTime);
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->GetDateTimeValue :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// The saved path can differ from DestinationFilePath by a "(n)" suffix; SavedFilePath
		/// reports the one actually written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SaveToHtml(string HtmlFormat, string DestinationFilePath, out string SavedFilePath)
		{
			return WriteStringToFile(HtmlFormat, DestinationFilePath, out SavedFilePath);
		}

		/// <summary>
		/// Writes one attachment into the given folder under a free "(n)" name. Ordinary
		/// attachments are written from their byte array. An embedded item is supported only when
		/// its runtime type name is the mail type: it is first converted to an EML file in
		/// TempStoragePath, and that file's bytes are copied. SavedAttachmentFilePath is set in
		/// both branches even when nothing was saved, so callers check the return value first, as
		/// AppendHyperLink does.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool SaveAttachmentToDisk(Attachment objAttach, string FolderPathToSaveAttach, string TempStoragePath, out string SavedAttachmentFilePath)
		{
			SavedAttachmentFilePath = null;
			bool result = false;
			string strFolderPath = FolderPathToSaveAttach;
			object obj = null;
			MailManipulator mailManipulator = null;
			Mail mail = null;
			string strFileName = null;
			try
			{
				if (!objAttach.IsEmbeded)
				{
					// The lock spans choosing the name and writing the file, so two threads using
					// this instance cannot both choose the same free name.
					lock (m_Lock)
					{
						strFileName = GetFileNameWithExtension(objAttach.FileName, objAttach.Extension, objAttach.IsEmbeded);
						strFileName = GetNewFileName(FolderPathToSaveAttach.TrimEnd('\\') + "\\" + strFileName);
						result = WriteBytesToFile(objAttach.AsArray, FolderPathToSaveAttach.TrimEnd('\\') + "\\" + strFileName);
						if (!result)
						{
							ILog objLogger = MessageClass.ObjLogger;
							string[] obj2 = new string[5]
							{
								"Methods->SaveAttachmentToDisk :: unable to save attachment '",
								strFileName,
								"' at location:'",
								strFolderPath,
								"'"
							};
							objLogger.Error(string.Concat(obj2));
						}
					}
				}
				else
				{
					obj = objAttach.EmbeddedMessage;
					// Compares full type names case-insensitively, lowering both sides, instead of
					// using a type check.
					if (obj.GetType().ToString().ToLower() == "torteza.sysmessagingitems.mail".ToLower())
					{
						mail = (Mail)obj;
						mailManipulator = new MailManipulator();
						bool blConverted = mailManipulator.convertEmailItemToEml(ref mail, mail.m_strEMLFilePath, TempStoragePath);
						if (blConverted)
						{
							lock (m_Lock)
							{
								strFileName = GetFileNameWithExtension(objAttach.FileName, objAttach.Extension, objAttach.IsEmbeded);
								strFileName = GetNewFileName(FolderPathToSaveAttach.TrimEnd('\\') + "\\" + strFileName);
								WriteBytesToFile(File.ReadAllBytes(mail.m_strEMLFilePath), strFolderPath.TrimEnd('\\') + "\\" + strFileName);
								result = true;
							}
						}
					}
					else
					{
						MessageClass.ObjLogger.Error("Methods->SaveAttachmentToDisk :: Attachment type is " + obj.GetType().ToString() + " which is not supported.");
					}
				}
				SavedAttachmentFilePath = strFolderPath.TrimEnd('\\') + "\\" + strFileName;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->SaveAttachmentToDisk :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			finally
			{
				strFolderPath = null;
				obj = null;
				mailManipulator = null;
				mail = null;
				strFileName = null;
				objAttach = null;
			}
			return result;
		}

		/// <summary>
		/// Appends Extension only when FileName has no extension of its own: "report" with ".pdf"
		/// gives "report.pdf", while "a.txt" stays as it is. Only when the result is still empty
		/// and the item is embedded is MessageClass.NoName used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetFileNameWithExtension(string FileName, string Extension, bool Embeded)
		{
			string strExtension = null;
			string strFileName = FileName;
			try
			{
				strExtension = Path.GetExtension(FileName);
				if (string.IsNullOrEmpty(strExtension))
				{
					strFileName = FileName + Extension;
				}
				if (string.IsNullOrEmpty(strFileName))
				{
					if (Embeded)
					{
						strFileName = MessageClass.NoName;
					}
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->GetFileNameWithExtension :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			return strFileName;
		}

		/// <summary>
		/// Writes the text as UTF-8, without a byte-order mark since Encoding.GetBytes adds none,
		/// to a free "(n)" variant of FilePath chosen under m_Lock. DestFilePath returns the path
		/// used. On failure it holds the requested path or the one built before the error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool WriteStringToFile(string contents, string FilePath, out string DestFilePath)
		{
			bool result = false;
			string strNewFileName = null;
			DestFilePath = FilePath;
			FileStream fileStream = null;
			byte[] btContents = null;
			try
			{
				lock (m_Lock)
				{
					strNewFileName = GetNewFileName(FilePath);
					DestFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
					DestFilePath = DestFilePath + "\\" + strNewFileName;
					// FileMode.Create would overwrite, but the name was just checked to be free
					// while holding the same lock that other writers on this instance use.
					fileStream = new FileStream(DestFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
					btContents = Encoding.UTF8.GetBytes(contents);
					fileStream.Write(btContents, 0, btContents.Length);
					result = true;
				}
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->WriteStringToFile :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
					fileStream = null;
				}
				btContents = null;
			}
			return result;
		}

		/// <summary>
		/// Returns only a file name, not a path: the stem with the lowest "(n)" suffix whose file
		/// does not exist, plus the extension. Example: if "D:\o\Mail.html" and "D:\o\Mail(1).html"
		/// exist, it returns "Mail(2).html"; if neither exists, "Mail.html". A path without a
		/// backslash throws in Substring, and null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetNewFileName(string FilePath)
		{
			string result = null;
			int intCopyNo = 0;
			string strFolderPath = null;
			try
			{
				lock (m_Lock)
				{
					strFolderPath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
					strFolderPath = strFolderPath.TrimEnd('\\');
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(FilePath);
					string strExtension = Path.GetExtension(FilePath);
					if (!string.IsNullOrEmpty(strExtension) && !strExtension.Contains("."))
					{
						strExtension = "." + strExtension;
					}
					string strNewName = fileNameWithoutExtension;
					result = fileNameWithoutExtension;
					// Counting starts from the plain name, so the first suffix tried is "(1)", and
					// it keeps going up until a free name is found.
					while (File.Exists(strFolderPath.TrimEnd('\\') + "\\" + strNewName + strExtension))
					{
						intCopyNo++;
						strNewName = fileNameWithoutExtension + "(" + intCopyNo + ")";
					}
					result = strNewName + strExtension;
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetNewFileName :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: ", e);
			}
			return result;
		}

		/// <summary>
		/// Creates or overwrites exactly FilePath, with no renaming. Null contents throws inside
		/// the try and gives false; the stream is closed after the catch in every case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool WriteBytesToFile(byte[] contents, string FilePath)
		{
			bool result = false;
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
				fileStream.Write(contents, 0, contents.Length);
				result = true;
			}
			catch (Exception exception)
			{
				MessageClass.ObjLogger.Error("Methods->WriteBytesToFile :: " + exception.Message);
				MessageClass.ObjLogger.Error("StackTrace :: " + exception.StackTrace);
			}
			if (fileStream != null)
			{
				fileStream.Close();
				fileStream = null;
			}
			contents = null;
			return result;
		}

		/// <summary>
		/// Loads captions and visibility flags from the property XML file. The file is decrypted
		/// through FileProtection, and the XML is parsed with XmlResolver set to null, so no
		/// external resources are fetched. Each "Property" element needs the name, display name and
		/// ShowInPDF attributes, or it is skipped. The first element with a given name wins. The
		/// returned dictionary is never null; it is empty when the file is missing, cannot be
		/// decrypted, or cannot be parsed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Dictionary<string, PropertyDetails> GetPropertyDetailsFromXMLFile(string XmlFilePath)
		{
			XmlDocument xmlDocument = null;
			Dictionary<string, PropertyDetails> dictionary = new Dictionary<string, PropertyDetails>();
			bool result = true;
			try
			{
				string text = XmlFilePath;
				if (File.Exists(text))
				{
					FileProtection fileProtection = new FileProtection();
					string text2 = fileProtection.DecryptXMLFile(XmlFilePath);
					if (!string.IsNullOrEmpty(text2))
					{
						xmlDocument = new XmlDocument();
						xmlDocument.XmlResolver = null;
						xmlDocument.LoadXml(text2);
						XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("Property");
						if (elementsByTagName != null && elementsByTagName.Count > 0)
						{
							foreach (XmlNode item in elementsByTagName)
							{
								try
								{
									if (item.Attributes[MessageClass.Attribute_Name] != null && item.Attributes[MessageClass.Attribute_DisplayName] != null && item.Attributes[MessageClass.Attribute_ShowInPDF] != null)
									{
										PropertyDetails propertyDetails = new PropertyDetails();
										propertyDetails.Name = item.Attributes[MessageClass.Attribute_Name].Value;
										propertyDetails.DisplayName = item.Attributes[MessageClass.Attribute_DisplayName].Value;
										// TryParse always sets result, and to false for text that
										// is not "true" or "false" in any casing. The shared
										// variable therefore carries no value from one element to
										// the next, and an unreadable flag hides the property.
										bool.TryParse(item.Attributes[MessageClass.Attribute_ShowInPDF].Value, out result);
										propertyDetails.ShowInHtml = result;
										if (!dictionary.ContainsKey(item.Attributes[MessageClass.Attribute_Name].Value))
										{
											dictionary.Add(item.Attributes[MessageClass.Attribute_Name].Value, propertyDetails);
										}
									}
								}
								catch (Exception)
								{
									MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: while reading property from xml file");
								}
							}
						}
					}
				}
				else
				{
					MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: " + MessageClass.ErrMsg_UnableToFindXMLFile + " at location " + text);
				}
			}
			catch (Exception e)
			{
				MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: ", e);
				MessageClass.ObjLogger.Error("StackTrace :: " + e.StackTrace);
			}
			return dictionary;
		}

		/// <summary>
		/// Adds one row for each entry in the table, using the key as caption, in Hashtable
		/// enumeration order rather than insertion order. Keys must be strings for the copy into a
		/// string array to succeed. Null values are skipped, and a failure on one entry is logged
		/// without stopping the rest.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AppendCustomProperties(Hashtable CustomProperties, ref StringBuilder sb)
		{
			string[] array = null;
			object obj = null;
			try
			{
				if (CustomProperties != null && CustomProperties.Count > 0)
				{
					array = new string[CustomProperties.Count];
					CustomProperties.Keys.CopyTo(array, 0);
					for (int i = 0; i < array.Length; i++)
					{
						try
						{
							obj = CustomProperties[array[i]];
							if (obj != null)
							{
								// Only string values are HTML-encoded here, because
								// AppendPropertyNameAndValue inserts values unencoded; other
								// objects are passed on and rendered with their ToString.
								AppendPropertyNameAndValue(array[i], obj is string ? System.Net.WebUtility.HtmlEncode((string)obj) : obj, ref sb);
							}
						}
						catch (Exception e)
						{
							MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: while appending custom property", e);
						}
					}
				}
			}
			catch (Exception e2)
			{
				MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: ", e2);
				MessageClass.ObjLogger.Error("StackTrace :: " + e2.StackTrace);
			}
			finally
			{
				CustomProperties = null;
				array = null;
				obj = null;
			}
		}
	}
}
