/*
 * Reads note items and recurrence data from XML stored in byte ranges of an archive, as part of
 * the ZipFile class. createNote reads one entry's range, parses it as XML (retrying once with
 * every "]>" replaced by "]/>"), resolves a note folder, and turns every note element into a
 * NoteItem through processSingleNote. It raises eNote for each note and files the entry, with a
 * map from note ID to 1-based position, in m_objFolderWiseList. createNoteOnDemand later reopens
 * FileName, rereads the same range and uses that map to rebuild one note. getRecurrence and
 * getTaskRecurrence copy recurrence fields into a RecProperties, using RetrieveProperties for
 * element text and calculateTimeDuration for lengths in minutes, and SplittingXMLContent cuts
 * contacts XML into one string per contact, with errors logged through m_objLogFile rather than
 * thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using Logger;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using TORTEZA;
namespace TORTEZA.OLMReader
{
	public partial class ZipFile
	{
		#region"Helper Functions"
		/// <summary>
		/// This function is used for setting the Recurrence from the XMl file.
		/// </summary>
		/// <param name="p_objXMLElement"></param>
		/// <param name="p_objCalProp"></param>
		/// <param name="p_strRecPattern"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void getTaskRecurrence(XmlElement p_objXMLElement, ref RecProperties p_objCalProp, string p_strRecPattern)
		{
			#region Program Code
			// Copies a task's recurrence settings from p_objXMLElement into p_objCalProp,
			// converting each date from readHeaderDateValues with the machine's current time zone
			// before storing it as a string. Any exception, such as an unparsable date, is logged
			// under the name getRecurrence and stops the remaining steps, while fields already
			// assigned keep their values.
			string me = "getRecurrence";
			TimeZone curZone = TimeZone.CurrentTimeZone;

			string strIsNoEnd = null;
			string strEndcount = null;
			string strInterval = null;
			string strMonth = null;
			string strDayOfMonth = null;
			string strWeek = null;
			string sFlage = "";
			try
			{
				//Get Start Date.
				p_objCalProp.StrStartDate = curZone.ToLocalTime(Convert.ToDateTime(readHeaderDateValues("OPFRecurrenceCopyStartDate", p_objXMLElement, m_strTimeToReturn))).ToString();

				//Get if currence has No End Date or for till a specific date.
				//OPFRecurrenceIsNoEnd, OPFRecurrenceCopyEndDate, OPFRecurrenceGetOccurenceCount
				strIsNoEnd = RetrieveProperties("OPFRecurrenceIsNoEnd", p_objXMLElement);
				// Only the exact text "1" marks an open-ended series; anything else, including a
				// missing element (RetrieveProperties then returns ""), takes the end-date branch,
				// which needs a parseable OPFRecurrenceCopyEndDate.
				if (strIsNoEnd == "1")
				{
					p_objCalProp.StrEndDate = "No End Date";
					p_objCalProp.BNoEndDate = true;
				}
				else
				{
					p_objCalProp.StrEndDate = curZone.ToLocalTime(Convert.ToDateTime(readHeaderDateValues("OPFRecurrenceCopyEndDate", p_objXMLElement, m_strTimeToReturn))).ToString();
					strEndcount = RetrieveProperties("OPFRecurrenceGetOccurenceCount", p_objXMLElement);
					// An empty count means the element is absent or unreadable, so StrOccurrences
					// keeps whatever value it already had.
					if (strEndcount != "")
					{
						p_objCalProp.StrOccurrences = strEndcount;
					}
				}

				//Get the Occurrence Interval.
				strInterval = RetrieveProperties("OPFRecurrencePatternInterval", p_objXMLElement);
				if (strInterval != "")
				{
					// Convert.ToInt32 throws on non-numeric text, which jumps to the catch and
					// leaves the duration, month, week and day fields unset.
					p_objCalProp.IntInterval = Convert.ToInt32(strInterval);
				}

				//CaluclateDuration
				Int32 iCalDuration = 0;
				// The DateTime.Now values are overwritten at once; here the duration runs from the
				// event start time to the task due time.
				DateTime dtStart = DateTime.Now;
				dtStart = curZone.ToLocalTime(Convert.ToDateTime(readHeaderDateValues("OPFCalendarEventCopyStartTime", p_objXMLElement, m_strTimeToReturn)));
				DateTime dtEnd = DateTime.Now;
				dtEnd = curZone.ToLocalTime(Convert.ToDateTime(readHeaderDateValues("OPFTaskCopyDueDateTime", p_objXMLElement, m_strTimeToReturn)));

				calculateTimeDuration(dtStart, dtEnd, out iCalDuration);
				p_objCalProp.IntDuration = iCalDuration;

				//Get the Month of the Year.
				//OPFRecurrencePatternMonth, OPFRecurrencePatternDayOfMonth, OPFRecurrencePatternWeek
				strMonth = RetrieveProperties("OPFRecurrencePatternMonth", p_objXMLElement);
				if (strMonth != "")
				{
					p_objCalProp.StrMonth = strMonth;
				}

				strDayOfMonth = RetrieveProperties("OPFRecurrencePatternDayOfMonth", p_objXMLElement);
				if (strDayOfMonth != "")
				{
					p_objCalProp.StrDayOfMonth = strDayOfMonth;
				}
				strWeek = RetrieveProperties("OPFRecurrencePatternWeek", p_objXMLElement);
				if (strWeek != "")
				{
					p_objCalProp.StrWeek = strWeek;
				}

				// For a weekly pattern each checked day is appended in Monday-to-Sunday order:
				// StrWeekDays gets the day name with no separator and strWeekDaysNum its number
				// plus ";", with Sunday as 0 as in System.DayOfWeek. Starting from null or empty,
				// monday and wednesday give "MondayWednesday" and "1;3;".
				if (p_strRecPattern == RecPattern.Weekly)
				{
					//Monday
					sFlage = RetrieveProperties("monday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Monday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "1;";
					}
					//Tuesday
					sFlage = RetrieveProperties("tuesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Tuesday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "2;";
					}
					//Wednusday
					sFlage = RetrieveProperties("wednesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Wednesday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "3;";
					}
					//Thursday
					sFlage = RetrieveProperties("thursday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Thursday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "4;";
					}
					//Friday
					sFlage = RetrieveProperties("friday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Friday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "5;";
					}
					//Saturday
					sFlage = RetrieveProperties("saturday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Saturday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "6;";
					}
					//Sunday
					sFlage = RetrieveProperties("sunday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Sunday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "0;";
					}
				}
				else
				{
					//Monday
					sFlage = RetrieveProperties("monday", p_objXMLElement);
					// For other patterns StrWeekDays is overwritten, so only the last checked day
					// survives, while strWeek_day gathers week.day pairs; with
					// OPFRecurrencePatternWeek "2" and tuesday checked it gains "2.2;", and with
					// no week element the pair is ".2;".
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Monday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".1;";
					}
					//Tuesday
					sFlage = RetrieveProperties("tuesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Tuesday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".2;";
					}
					//Wednusday
					sFlage = RetrieveProperties("wednesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Wednesday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".3;";
					}
					//Thursday
					sFlage = RetrieveProperties("thursday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Thursday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".4;";
					}
					//Friday
					sFlage = RetrieveProperties("friday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Friday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".5;";
					}
					//Saturday
					sFlage = RetrieveProperties("saturday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Saturday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".6;";
					}
					//Sunday
					sFlage = RetrieveProperties("sunday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Sunday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".0;";
					}
				}
				//weekdays
				sFlage = RetrieveProperties("weekdays", p_objXMLElement);
				// These three flags are read after the single days and overwrite StrWeekDays, so
				// the last match wins: with weekdays and allDays both set the result is "allDays".
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "weekdays";
				}
				sFlage = RetrieveProperties("weekenddays", p_objXMLElement);
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "weekenddays";
				}
				sFlage = RetrieveProperties("allDays", p_objXMLElement);
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "allDays";
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			finally
			{
				strIsNoEnd = null;
				strEndcount = null;
				strInterval = null;
				strMonth = null;
				strDayOfMonth = null;
				strWeek = null;
				sFlage = null;
				me = null;
			}
			#endregion
		} //getTaskRecurrence
		/// <summary>
		/// This function is used for setting the Recurrence from the OLM file.
		/// </summary>
		/// <param name="p_objXMLElement"></param>
		/// <param name="p_objCalProp"></param>
		/// <param name="p_strRecPattern"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void getRecurrence(XmlElement p_objXMLElement, ref RecProperties p_objCalProp, string p_strRecPattern)
		{
			#region Program Code
			// Same steps as getTaskRecurrence, but dates are parsed with DateTime.Parse and stored
			// without a time zone conversion, and errors are logged under this method's name.
			string me = "getRecurrence";
			string strIsNoEnd = null;
			string strEndcount = null;
			string strInterval = null;
			string strMonth = null;
			string strDayOfMonth = null;
			string strWeek = null;
			string sFlage = "";
			try
			{
				//Get Start Date.
				p_objCalProp.StrStartDate = DateTime.Parse(readHeaderDateValues("OPFRecurrenceCopyStartDate", p_objXMLElement, m_strTimeToReturn)).ToString();

				//Get if currence has No End Date or for till a specific date.
				//OPFRecurrenceIsNoEnd, OPFRecurrenceCopyEndDate, OPFRecurrenceGetOccurenceCount
				strIsNoEnd = RetrieveProperties("OPFRecurrenceIsNoEnd", p_objXMLElement);
				if (strIsNoEnd == "1")
				{
					p_objCalProp.StrEndDate = "No End Date";
					p_objCalProp.BNoEndDate = true;
				}
				else
				{
					p_objCalProp.StrEndDate = DateTime.Parse(readHeaderDateValues("OPFRecurrenceCopyEndDate", p_objXMLElement, m_strTimeToReturn)).ToString();
					strEndcount = RetrieveProperties("OPFRecurrenceGetOccurenceCount", p_objXMLElement);
					if (strEndcount != "")
					{
						p_objCalProp.StrOccurrences = strEndcount;
					}
				}

				//Get the Occurrence Interval.
				strInterval = RetrieveProperties("OPFRecurrencePatternInterval", p_objXMLElement);
				if (strInterval != "")
				{
					p_objCalProp.IntInterval = Convert.ToInt32(strInterval);
				}


				//CaluclateDuration
				Int32 iCalDuration = 0;
				DateTime dtStart = DateTime.Now;
				dtStart = DateTime.Parse(readHeaderDateValues("OPFCalendarEventCopyStartTime", p_objXMLElement, m_strTimeToReturn));
				DateTime dtEnd = DateTime.Now;
				dtEnd = DateTime.Parse(readHeaderDateValues("OPFCalendarEventCopyEndTime", p_objXMLElement, m_strTimeToReturn));

				// Both ends come from the calendar event's start and end times; if either is
				// missing or unparsable DateTime.Parse throws and nothing from the month onward is
				// set.
				calculateTimeDuration(dtStart, dtEnd, out iCalDuration);
				p_objCalProp.IntDuration = iCalDuration;

				//Get the Month of the Year.
				//OPFRecurrencePatternMonth, OPFRecurrencePatternDayOfMonth, OPFRecurrencePatternWeek
				strMonth = RetrieveProperties("OPFRecurrencePatternMonth", p_objXMLElement);
				if (strMonth != "")
				{
					p_objCalProp.StrMonth = strMonth;
				}

				strDayOfMonth = RetrieveProperties("OPFRecurrencePatternDayOfMonth", p_objXMLElement);
				if (strDayOfMonth != "")
				{
					p_objCalProp.StrDayOfMonth = strDayOfMonth;
				}
				strWeek = RetrieveProperties("OPFRecurrencePatternWeek", p_objXMLElement);
				if (strWeek != "")
				{
					p_objCalProp.StrWeek = strWeek;
				}

				if (p_strRecPattern == RecPattern.Weekly)
				{
					//Monday
					sFlage = RetrieveProperties("monday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Monday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "1;";
					}
					//Tuesday
					sFlage = RetrieveProperties("tuesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Tuesday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "2;";
					}
					//Wednusday
					sFlage = RetrieveProperties("wednesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Wednesday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "3;";
					}
					//Thursday
					sFlage = RetrieveProperties("thursday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Thursday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "4;";
					}
					//Friday
					sFlage = RetrieveProperties("friday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Friday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "5;";
					}
					//Saturday
					sFlage = RetrieveProperties("saturday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Saturday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "6;";
					}
					//Sunday
					sFlage = RetrieveProperties("sunday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = p_objCalProp.StrWeekDays + System.DayOfWeek.Sunday;
						p_objCalProp.strWeekDaysNum = p_objCalProp.strWeekDaysNum + "0;";
					}
				}
				else
				{
					//Monday
					sFlage = RetrieveProperties("monday", p_objXMLElement);
					// As in getTaskRecurrence, a non-weekly pattern keeps only the last checked
					// day in StrWeekDays and adds one week.day pair per checked day.
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Monday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".1;";
					}
					//Tuesday
					sFlage = RetrieveProperties("tuesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Tuesday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".2;";
					}
					//Wednusday
					sFlage = RetrieveProperties("wednesday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Wednesday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".3;";
					}
					//Thursday
					sFlage = RetrieveProperties("thursday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Thursday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".4;";
					}
					//Friday
					sFlage = RetrieveProperties("friday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Friday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".5;";
					}
					//Saturday
					sFlage = RetrieveProperties("saturday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Saturday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".6;";
					}
					//Sunday
					sFlage = RetrieveProperties("sunday", p_objXMLElement);
					if (sFlage == "1")
					{
						p_objCalProp.StrWeekDays = System.DayOfWeek.Sunday.ToString();
						p_objCalProp.strWeek_day = p_objCalProp.strWeek_day + strWeek + ".0;";
					}
				}
				//weekdays
				sFlage = RetrieveProperties("weekdays", p_objXMLElement);
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "weekdays";
				}
				sFlage = RetrieveProperties("weekenddays", p_objXMLElement);
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "weekenddays";
				}
				sFlage = RetrieveProperties("allDays", p_objXMLElement);
				if (sFlage == "1")
				{
					p_objCalProp.StrWeekDays = "allDays";
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			finally
			{
				me = null;
				strIsNoEnd = null;
				strEndcount = null;
				strInterval = null;
				strMonth = null;
				strDayOfMonth = null;
				strWeek = null;
				sFlage = null;
			}
			#endregion
		} //getRecurrence
		/// <summary>
		/// Returns the whole minutes from StartDate to EndDate; Convert.ToInt32 rounds TotalMinutes
		/// to the nearest integer, halves going to the even value. A negative span is folded into
		/// one day: start 23:00 and end 01:00 on the same date give -1320, then 1440 - 1320 = 120,
		/// as if the end fell on the next day. A span more than a day backwards stays negative,
		/// e.g. -1500 becomes -60.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void calculateTimeDuration(DateTime StartDate, DateTime EndDate, out Int32 Duration)
		{
			#region Program Code
			// Duration is an out parameter and must be assigned before the try; this 0 is what
			// callers receive when the conversion overflows and the error is logged.
			Duration = 0;

			//Duration=EndDate-StartDate
			string me = "calculateTimeDuration";
			try
			{
				TimeSpan timespan = EndDate.Subtract(StartDate);
				Duration = Convert.ToInt32(timespan.TotalMinutes);
				if (Duration < 0)
				{
					Duration = Math.Abs(Duration);
					Duration = 1440 - (Duration);
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			me = null;
			#endregion
		} //calculateTimeDuration
		/// <summary>
		/// Returns the inner text of the first descendant element named p_PropertyName, or "" when
		/// there is none or the lookup throws, e.g. on a null element. Callers test for "", and an
		/// element with empty text looks the same as a missing one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string RetrieveProperties(string p_PropertyName, XmlElement p_oCalendarElement)
		{
			string strRetVal = "";

			#region Program Code
			try
			{
				// The XmlNodeList indexer returns null for an index past the end, so this check is
				// what detects a missing element; the search is then run again to read the text.
				if (p_oCalendarElement.GetElementsByTagName(p_PropertyName)[0] != null)
				{
					strRetVal = p_oCalendarElement.GetElementsByTagName(p_PropertyName)[0].InnerText;
				}
			}
			catch (Exception)
			{
				strRetVal = "";
			}

			return strRetVal;
			#endregion
		} //RetrieveProperties
		/// <summary>
		/// Returns the named attribute's value; a missing attribute, a node whose Attributes is
		/// null or a null node throws, and the catch turns each of these cases into "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string RetrieveAttendee(string p_PropertyName, XmlNode p_oNode)
		{
			string strRetVal = "";
			#region Program Code
			try
			{
				strRetVal = p_oNode.Attributes[p_PropertyName].Value;
			}
			catch (Exception)
			{
				strRetVal = "";
			}

			return strRetVal;
			#endregion
		} //RetrieveAttendee
		/// <summary>
		/// Splits contacts XML into one string per contact, each starting with "&lt;contact ". Text
		/// before the first exact-case "&lt;contact " is dropped and closing contacts tags in
		/// either case are removed. If no "&lt;contact " occurs, Substring(-1) throws, the error is
		/// logged and sContactNodes is left as passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SplittingXMLContent(string p_strXmlData, ref ArrayList sContactNodes)
		{
			#region Program Code
			string me = "SplittingXMLContent";

			string[] s = null;
			Regex oRegEx = null;
			try
			{
				int iIndexOfContact = p_strXmlData.IndexOf("<contact ");
				p_strXmlData = p_strXmlData.Substring(iIndexOfContact);
				p_strXmlData = p_strXmlData.Replace("</contacts>", "").Replace("</Contacts>", "");
				// The capturing group makes Regex.Split keep each matched "<contact " as its own
				// element, so "<contact a/><contact b/>" splits into "", "<contact ", "a/>",
				// "<contact ", "b/>".
				oRegEx = new Regex("(<contact )", RegexOptions.IgnoreCase);
				s = oRegEx.Split(p_strXmlData);
				bool flag = true;
				sContactNodes = new ArrayList();
				int iCount = 0;
				// Empty pieces are skipped and the rest are paired: a delimiter opens a new entry
				// and the next piece is appended to it, so the example yields "<contact a/>" and
				// "<contact b/>". Two delimiters in a row would shift the pairing for every later
				// piece.
				foreach (string str in s)
				{
					try
					{
						if (str == "" || str == string.Empty)
						{
							continue;
						}
						if (flag == true)
						{
							sContactNodes.Add(str);
							flag = false;
						}
						else
						{
							sContactNodes[iCount] += str;
							iCount++;
							flag = true;
						}
					}
					catch (Exception exc)
					{
						m_objLogFile.LogError(this.CLASS_NAME, me + "Exception in modifying the XML:", exc);
					}
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(this.CLASS_NAME, me + "Exception in modifying the XML:", exc);
			}
			finally
			{
				s = null;
				oRegEx = null;
			}
			#endregion
		} //SplittingXMLContent
		#endregion

		#region"Processing Functions"
		/// <summary>
		/// Fills p_oNote from one note element: creation date, comma-separated categories,
		/// plain-text body, title as Subject and OPFNoteCopyText as HTMLBody. Each field is set
		/// only when its element exists, so values the caller set earlier stay otherwise. Any
		/// exception, including a node that is not an XmlElement, is logged and ends the method
		/// with the remaining fields unset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processSingleNote(XmlNode p_objNode, ref NoteItem p_oNote)
		{
			#region Program Code
			string me = "createNote";

			XmlElement oNoteElement = null;
			XmlNodeList oCategoryList = null;
			try
			{
				oNoteElement = (XmlElement)p_objNode;

				//Set date.

				if (RetrieveProperties("OPFNoteCopyCreationDate", oNoteElement) != "")
				{
					// The RetrieveProperties check makes sure the element exists with text before
					// the two-argument readHeaderDateValues is asked to read it.
					p_oNote.CreationTime = Convert.ToDateTime(readHeaderDateValues("OPFNoteCopyCreationDate", oNoteElement));
				}

				//Categories
				//Error:Navigation is not support on an XmlNode with type element and null value.
				//Solution is to clone the node and then select the nodes
				oCategoryList = oNoteElement.Clone().SelectNodes("//OPFNoteCopyCategoryList//category");
				if (oCategoryList != null)
				{
					// Each OPFCategoryCopyName is appended with a trailing comma, and the last
					// comma is cut off afterwards, so categories Work and Home give "Work,Home". A
					// category without that attribute makes the indexer return null, the Value
					// access throws, and body, subject and HTML body are then not set.
					for (int j = 0; j < oCategoryList.Count; j++)
					{
						if (oCategoryList[j].Attributes["OPFCategoryCopyName"].Value != null)
						{
							p_oNote.Categories = p_oNote.Categories + oCategoryList[j].Attributes["OPFCategoryCopyName"].Value;
							p_oNote.Categories = p_oNote.Categories + ",";
						}
					}
					if (p_oNote.Categories != null)
					{
						p_oNote.Categories = p_oNote.Categories.Remove(p_oNote.Categories.LastIndexOf(","));
					}
				}


				//Body.
				if (oNoteElement.GetElementsByTagName("OPFNoteCopyNonHTMLText")[0] != null)
				{
					p_oNote.Body = oNoteElement.GetElementsByTagName("OPFNoteCopyNonHTMLText")[0].InnerText;
				}

				if (oNoteElement.GetElementsByTagName("OPFNoteCopyTitle")[0] != null)
				{
					p_oNote.Subject = oNoteElement.GetElementsByTagName("OPFNoteCopyTitle")[0].InnerText;
				}

				if (oNoteElement.GetElementsByTagName("OPFNoteCopyText")[0] != null)
				{
					p_oNote.HTMLBody = oNoteElement.GetElementsByTagName("OPFNoteCopyText")[0].InnerText;
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			finally
			{
				oNoteElement = null;
				oCategoryList = null;
			}
			#endregion
		} //processSingleNote

		/// <summary>
		/// Rebuilds the single note with ID p_oNoteId from the zip entry createNote recorded, using
		/// its own read-only stream on FileName that the finally block closes. It returns without
		/// changes when the stop flag is set or the byte range reads as empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createNoteOnDemand(ZipFileObjectEntry p_objZipFileEntry, NoteID p_oNoteId, ref NoteItem p_oNote)
		{
			#region Program Code
			string me = "createNote";

			string strData = null;
			System.Xml.XmlDocument oXmlDocument = null;
			string strFolderPath = null;
			string strFolderPathReverse = null;

			XmlNodeList oNoteNodes = null;
			FileStream oZipFileStream = null;
			try
			{
				if (m_bStopProcess)
				{
					return;
				}
				oZipFileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
				strData = readData(oZipFileStream, p_objZipFileEntry.m_objZipOffsetEntry.StartOffset, p_objZipFileEntry.m_objZipOffsetEntry.EndOffset);
				if (string.IsNullOrEmpty(strData) == true)
				{
					return;
				}
				oXmlDocument = new System.Xml.XmlDocument();

				Hashtable hashTableIDNo = new Hashtable();
				string strIdFinder = null;

				// The folder path is derived as in createNote: a directory of Local\Notes\Work
				// becomes local/notes/work and then notes/work. Once a prefix matches, the whole
				// path is lower-cased, every occurrence of the prefix is replaced by a space, and
				// Trim removes the space left at the front.
				strFolderPath = Path.GetDirectoryName(p_objZipFileEntry.m_objZipOffsetEntry.FileName);
				if (strFolderPath.Contains(@"\"))
				{
					strFolderPath = strFolderPath.Replace(@"\", "/");
				}

				if (strFolderPath.ToLower().StartsWith("local/"))
				{
					strFolderPath = strFolderPath.ToLower().Replace("local/", " ").Trim();
				}

				if (strFolderPath.ToLower().StartsWith("accounts/"))
				{
					strFolderPath = strFolderPath.ToLower().Replace("accounts/", " ").Trim();
				}

				strFolderPathReverse = strFolderPath;

				if (strFolderPathReverse.Contains("/"))
				{
					strFolderPathReverse = strFolderPathReverse.Replace("/", @"\");
				}

				// Built from the slash-separated path, e.g. mailbox Box and notes/work give
				// \\Box\notes/work\, the same form createNote assigns.
				p_oNote.FolderPath = @"\\" + m_objMailbox.m_strMailboxName + @"\" + strFolderPath + @"\";

				try
				{
					// On a parse failure one retry replaces every "]>" with "]/>"; if that fails
					// too, the error is logged, the document stays empty and no note element is
					// found.
					oXmlDocument.LoadXml(strData);
				}
				catch
				{
					try
					{
						strData = strData.Replace("]>", "]/>");
						oXmlDocument.LoadXml(strData);
					}
					catch (Exception exc)
					{
						m_objLogFile.LogError(CLASS_NAME, me + "[Read Xml]", exc);
					}
				}

				oNoteNodes = oXmlDocument.GetElementsByTagName("note");
				try
				{
					// ID and class type are set before the lookup, so the note keeps its ID even
					// when the lookup or processing below fails.
					p_oNote.Note_ID = p_oNoteId;
					p_oNote.m_objIPMClassType = IPMClassType.IPM_Note;
					strIdFinder = p_oNoteId.GetUniqueID();
					// createNote stores 1-based positions, hence the -1: the third note element in
					// document order has value 3 and index 2. An ID missing from the map makes the
					// cast to int throw, which is logged, and a changed note order in the entry
					// would select a different node.
					int sequenceNumber = (int)p_objZipFileEntry.m_objIdList[strIdFinder];
					strIdFinder = null;
					XmlNode p_objNode = oNoteNodes[sequenceNumber - 1];
					processSingleNote(p_objNode, ref p_oNote);
				}
				catch (Exception exc)
				{
					m_objLogFile.LogError(CLASS_NAME, me, exc);
				}
			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			finally
			{
				if (oZipFileStream != null)
				{
					oZipFileStream.Close();
				}
				strData = null;
				oXmlDocument = null;
				strFolderPath = null;
				strFolderPathReverse = null;
				oNoteNodes = null;
			}
			#endregion
		} //createNoteOnDemand
		/// <summary>
		/// Builds a NoteItem for every note in one zip entry and passes each to eNote. It then records
		/// the entry and a map from note ID to position so createNoteOnDemand can reload a single
		/// note later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createNote(FileStream p_objZipFileStream, ZipEntryOffset p_oOffsetEntry)
		{
			#region Program Code
			// Returns at once when the stop flag is set or the entry's byte range reads as empty,
			// so no entry is registered in that case.
			string me = "createNote";

			string strData = null;
			System.Xml.XmlDocument oXmlDocument = null;
			Hashtable hashTableIDNo = null;
			string strFolderPath = null;

			//FolderID.
			FolderID oFolderId = null;
			FolderID oParentId = null;

			string FolderPath = null;

			XmlNodeList oNoteNodes = null;

			string strNoteId = null;

			NoteID oNoteId = null;
			NoteItem oNote = null;

			ZipFileObjectEntry oZipEntry = null;
			string oObjectKey = null;
			try
			{
				if (m_bStopProcess)
				{
					return;
				}
				strData = readData(p_objZipFileStream, p_oOffsetEntry.StartOffset, p_oOffsetEntry.EndOffset);
				if (string.IsNullOrEmpty(strData) == true)
				{
					return;
				}
				oXmlDocument = new System.Xml.XmlDocument();
				int iitrator = 0;
				hashTableIDNo = new Hashtable();

				strFolderPath = Path.GetDirectoryName(p_oOffsetEntry.FileName);
				if (strFolderPath.Contains(@"\"))
				{
					strFolderPath = strFolderPath.Replace(@"\", "/");
				}
				if (strFolderPath.ToLower().StartsWith("local/"))
				{
					strFolderPath = strFolderPath.ToLower().Replace("local/", " ").Trim();
				}

				if (strFolderPath.ToLower().StartsWith("accounts/"))
				{
					strFolderPath = strFolderPath.ToLower().Replace("accounts/", " ").Trim();
				}

				// FindFolder is asked for a NoteFolder matching the slash-separated path; the ID
				// it returns goes into every NoteID made below and is the key in
				// m_objFolderWiseList.
				oFolderId = FindFolder(strFolderPath, ref oParentId, FolderType.NoteFolder);

				FolderPath = strFolderPath;
				if (FolderPath.Contains("/"))
				{
					FolderPath = FolderPath.Replace("/", @"\");
				}
				// The stored path uses the forward-slash form, matching createNoteOnDemand, e.g.
				// \\Box\notes/work\.
				FolderPath = @"\\" + m_objMailbox.m_strMailboxName + @"\" + strFolderPath + @"\";

				try
				{
					oXmlDocument.LoadXml(strData);
				}
				catch
				{
					try
					{
						strData = strData.Replace("]>", "]/>");
						oXmlDocument.LoadXml(strData);
					}
					catch (Exception exc)
					{
						m_objLogFile.LogError(CLASS_NAME, me + "[Read Xml]", exc);
					}
				}

				oNoteNodes = oXmlDocument.GetElementsByTagName("note");
				foreach (XmlNode node in oNoteNodes)
				{
					try
					{
						if (m_bStopProcess)
						{
							break;
						}
						// The counter rises before anything that can fail, so each note's value
						// equals its 1-based position among all note elements even after an
						// earlier note threw; createNoteOnDemand depends on this to find the node
						// again.
						iitrator++;

						// Each note gets a fresh GUID, so its ID is new on every run; the map
						// built here is what links the ID back to a position.
						strNoteId = System.Guid.NewGuid().ToString();
						oNoteId = new NoteID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, oFolderId.m_strFolderID, strNoteId);
						oNote = new NoteItem();
						oNote.Note_ID = oNoteId;
						oNote.m_objIPMClassType = IPMClassType.IPM_Note;
						oNote.FolderPath = FolderPath;
						processSingleNote(node, ref oNote);

						string strNoteID = oNoteId.GetUniqueID();
						hashTableIDNo.Add(strNoteID, iitrator);
						strNoteID = null;
						// The ID is already in the map when eNote fires, and notes are mapped
						// whether or not a handler is attached.
						if (eNote != null)
						{
							eNote(oNote);
						}
					}
					catch (Exception exc)
					{
						m_objLogFile.LogError(CLASS_NAME, me + "[Main Method]", exc);
					}
				}

				// The entry is registered even after a stop or failed notes, with the map gathered
				// so far. It is filed under the folder ID, creating a NoteFolder ObjectList the
				// first time a folder appears, and within that list keyed by the entry's file
				// name.
				oZipEntry = new ZipFileObjectEntry(p_oOffsetEntry, null, oFolderId, hashTableIDNo);

				oObjectKey = p_oOffsetEntry.FileName;

				if (m_objFolderWiseList.ContainsKey(oFolderId.m_strFolderID))
				{
					m_objFolderWiseList[oFolderId.m_strFolderID].m_objListNote.Add(oObjectKey, oZipEntry);
				}
				else
				{
					ObjectList oobjlist = new ObjectList();
					oobjlist.folderType = FolderType.NoteFolder;
					oobjlist.m_objListNote.Add(oObjectKey, oZipEntry);
					m_objFolderWiseList.Add(oFolderId.m_strFolderID, oobjlist);
					oobjlist = null;
				}

				oZipEntry = null;
				oObjectKey = null;

			}
			catch (Exception exc)
			{
				m_objLogFile.LogError(CLASS_NAME, me, exc);
			}
			finally
			{
				strData = null;
				oXmlDocument = null;
				hashTableIDNo = null;
				strFolderPath = null;
				FolderPath = null;

				oParentId = null;
				oFolderId = null;

				oNoteNodes = null;
				strNoteId = null;

				oNoteId = null;
				oNote = null;
			}
			#endregion
		} //createNote
        #endregion

    }
}
