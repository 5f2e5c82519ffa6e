/*
 * Builds and refreshes the dashboard charts and the recent-log grid of the AllFileData control. It
 * also checks for duplicate file paths and shows or hides a status details row. UpdateChartThread
 * takes a chart type, collects the ReaderMD5 values of completed files, asks m_objBusinessLogic
 * for the matching figures and passes them to one Update method. Each Update method checks
 * InvokeRequired and, when called off the UI thread, re-invokes itself through the UpdateChartUI
 * delegate, so chart and control changes run on the thread that owns the control. Most methods
 * catch their own exceptions and log them through m_objLogFile with CLASS_NAME, so a failed chart
 * leaves the rest of the control as it was.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using DevComponents.DotNetBar;
using Logger;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace MailExaminer.UserControls
{
    public partial class AllFileData : UserControl
    {
        /// <summary>
        /// Draws the doughnut chart of normal, duplicate and deleted mails
        /// </summary>
        /// <param name="p_obj">Passes the mails count information</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdatePieChart_MailDetails(object p_obj)
        {
            // Used only as the function tag in the error log entry below.
            string FUNCTION_NAME = "UpdatePieChart_MailDetails";
            // Index of the point just added; the post-increment on the ToolTip line moves it on,
            // so each slice's legend and tooltip land on the point that was added for it.
            int ipointer = 0;
            MailExaminer.Classes.MailsCountInfo objMailsCountInfo = null;
            try
            {
                // On a non-UI thread the same method is queued through Invoke with the same
                // argument; Invoke blocks until the UI thread has run it, and that nested call
                // takes the else branch.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateChartUI(UpdatePieChart_MailDetails), new object[] { p_obj });
                }
                else
                {
                    // A p_obj of another type throws InvalidCastException here, which the outer
                    // catch logs before any chart change.
                    objMailsCountInfo = (MailExaminer.Classes.MailsCountInfo)p_obj;
                    this.chart_Dup_DelMails.BorderlineDashStyle = ChartDashStyle.Solid;
                    this.chart_Dup_DelMails.BorderlineColor = Color.Black;
                    // Clearing first keeps repeated calls from stacking points from an earlier run
                    // onto the new series.
                    this.chart_Dup_DelMails.Series.Clear();
                    this.chart_Dup_DelMails.Series.Add("PieSeries");
                    // The count is passed as a string Y value; the legend and tooltip use
                    // GetNumberInFormat instead, so they can show a formatted number while the
                    // slice uses the raw count.
                    this.chart_Dup_DelMails.Series["PieSeries"].Points.AddXY("Mails ", Convert.ToString(objMailsCountInfo.NormalMailCount));
                    this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer].LegendText = "Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.NormalMailCount) + ")";
                    this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer++].ToolTip = "Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.NormalMailCount) + ")";
                    // The duplicate slice is added only when duplicate calculation is on. With the
                    // flag off there are two points: index 0 is Mails and index 1 is Deleted
                    // Mails. With it on, Deleted Mails moves to index 2.
                    if (MailExaminer.Classes.MessageClass.CalculateDuplicate)
                    {
                        this.chart_Dup_DelMails.Series["PieSeries"].Points.AddXY("Duplicate Mails ", Convert.ToString(objMailsCountInfo.DupMailCount));
                        this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer].LegendText = "Duplicate Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.DupMailCount) + ")";
                        this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer++].ToolTip = "Duplicate Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.DupMailCount) + ")";
                    }
                    this.chart_Dup_DelMails.Series["PieSeries"].Points.AddXY("Deleted Mails ", Convert.ToString(objMailsCountInfo.DelMailCount));
                    this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer].LegendText = "Deleted Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.DelMailCount) + ")";
                    this.chart_Dup_DelMails.Series["PieSeries"].Points[ipointer++].ToolTip = "Deleted Mails " + " (" + this.m_objBusinessLogic.GetNumberInFormat(objMailsCountInfo.DelMailCount) + ")";
                    // The chart type is set after the points are added; the doughnut takes every
                    // point of the one series as a slice.
                    this.chart_Dup_DelMails.Series["PieSeries"].ChartType = SeriesChartType.Doughnut;
                    this.chart_Dup_DelMails.ChartAreas[0].Area3DStyle.Enable3D = false;
                    this.chart_Dup_DelMails.Legends[0].Enabled = true;
                    // The title text is set below but the title stays hidden.
                    this.chart_Dup_DelMails.Titles[0].Visible = false;
                    this.chart_Dup_DelMails.Legends[0].Docking = Docking.Bottom;
                    this.chart_Dup_DelMails.Titles[0].Text = "Mails Categories";
                 
                    // The chart and its header panel are made visible only after all points and
                    // styles are in place.
                    this.chart_Dup_DelMails.Visible = true;
                    this.pnlMailTypeHead.Visible = true;
                    // These are string-valued custom pie properties: soft-edged slices, labels
                    // drawn outside the ring with MidnightBlue connector lines, and a
                    // DoughnutRadius of 70 percent for the ring.
                    this.chart_Dup_DelMails.Series["PieSeries"]["PieDrawingStyle"] = "SoftEdge";
                    this.chart_Dup_DelMails.Series["PieSeries"]["PieLabelStyle"] = "Outside";
                    this.chart_Dup_DelMails.Series["PieSeries"]["PieLineColor"] = "MidnightBlue";
                    this.chart_Dup_DelMails.Series["PieSeries"]["DoughnutRadius"] = "70";
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
            }
        }
        /// <summary>
        /// Draws the doughnut chart of attachment categories
        /// </summary>
        /// <param name="p_obj">Passes the attachment count per category</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdatePieChart_AttachCategory(object p_obj)
        {
            string FUNCTION_NAME = "UpdatePieChart_AttachCategory";
            int ipointer = 0;
            Dictionary<string, int> objAttachCategories = null;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateChartUI(UpdatePieChart_AttachCategory), new object[] { p_obj }); 
                }
                else
                {
                    // A null dictionary makes the foreach below throw. The outer catch logs it,
                    // and the chart keeps its freshly cleared, empty series, and the visibility
                    // lines are not reached.
                    objAttachCategories = (Dictionary<string, int>)p_obj;
                    this.chart_AttachCategory.BorderlineDashStyle = ChartDashStyle.Solid;
                    this.chart_AttachCategory.BorderlineColor = Color.Black;
                    this.chart_AttachCategory.Series.Clear();
                    this.chart_AttachCategory.Series.Add("PieSeries");
                    // Slices follow the dictionary's enumeration order.
                    foreach (string Key in objAttachCategories.Keys)
                    {
                        // Each key has its own try, so one failing entry is logged with the "[For
                        // Loop]" tag and the loop goes on with the next category.
                        try
                        {
                            // Only positive counts become slices, so ipointer counts added points,
                            // not dictionary positions. Example: {Docs:3, Images:0, Audio:2} gives
                            // point 0 Docs and point 1 Audio.
                            if (objAttachCategories[Key] > 0)
                            {
                                this.chart_AttachCategory.Series["PieSeries"].Points.AddXY(Key, objAttachCategories[Key]);
                                // The tooltip shows only the category name; the legend adds the
                                // formatted count in brackets.
                                this.chart_AttachCategory.Series["PieSeries"].Points[ipointer].ToolTip = Key;
                                this.chart_AttachCategory.Series["PieSeries"].Points[ipointer++].LegendText = Key + " (" + this.m_objBusinessLogic.GetNumberInFormat(objAttachCategories[Key]) + ")";
                            }
                        }
                        catch (Exception objException)
                        {
                            m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME + "[For Loop]", objException);
                        }
                    }
                    // The same doughnut styling as the mail chart is applied here, with the title
                    // text "Attachment Categories".
                    this.chart_AttachCategory.Series["PieSeries"].ChartType = SeriesChartType.Doughnut;
                    this.chart_AttachCategory.ChartAreas[0].Area3DStyle.Enable3D = false;
                    this.chart_AttachCategory.Legends[0].Enabled = true;
                    this.chart_AttachCategory.Titles[0].Visible = false;
                    this.chart_AttachCategory.Legends[0].Docking = Docking.Bottom;
                    this.chart_AttachCategory.Titles[0].Text = "Attachment Categories";

                    this.chart_AttachCategory.Visible = true;
                    this.pnlAttachmetnCatHead.Visible = true;
                    this.chart_AttachCategory.Series["PieSeries"]["PieDrawingStyle"] = "SoftEdge";
                    this.chart_AttachCategory.Series["PieSeries"]["PieLabelStyle"] = "Outside";
                    this.chart_AttachCategory.Series["PieSeries"]["PieLineColor"] = "MidnightBlue";
                    this.chart_AttachCategory.Series["PieSeries"]["DoughnutRadius"] = "70";
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
                objAttachCategories = null;
            }
        }
        /// <summary>
        /// Draws the column chart of normal, duplicate and deleted mails per file
        /// </summary>
        /// <param name="p_obj">Passes the mails count information per file</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateBarChart_MailDetails(object p_obj)
        {
            string FUNCTION_NAME = "UpdateBarChart_MailDetails";
            Dictionary<string, MailExaminer.Classes.MailsCountInfo> objAllFilesMailCountInformation = null;
            MailExaminer.Classes.MailsCountInfo objMailsCountInfo = null;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateChartUI(UpdateBarChart_MailDetails), new object[] { p_obj });
                }
                else
                {
                    // Keys are file paths mapped to their mail counts; unlike the pie methods, a
                    // null dictionary is handled by the check below.
                    objAllFilesMailCountInformation = (Dictionary<string, MailExaminer.Classes.MailsCountInfo>)p_obj;

                    this.chart_Dup_DelMails.BorderlineDashStyle = ChartDashStyle.Solid;
                    this.chart_Dup_DelMails.BorderlineColor = Color.Black;
                    // This column chart reuses chart_Dup_DelMails, the same control the mail
                    // doughnut draws into. Clearing its series replaces whichever of the two
                    // charts was shown last.
                    this.chart_Dup_DelMails.Series.Clear();
                    // One series per mail kind; the chart groups the three columns side by side
                    // for each file.
                    this.chart_Dup_DelMails.Series.Add("BarSeriesTotal");
                    this.chart_Dup_DelMails.Series.Add("BarSeriesDup");
                    this.chart_Dup_DelMails.Series.Add("BarSeriesDel");

                    this.chart_Dup_DelMails.Series["BarSeriesTotal"].ChartType = SeriesChartType.Column;
                    this.chart_Dup_DelMails.Series["BarSeriesDup"].ChartType = SeriesChartType.Column;
                    this.chart_Dup_DelMails.Series["BarSeriesDel"].ChartType = SeriesChartType.Column;

                    this.chart_Dup_DelMails.Series["BarSeriesTotal"].LegendText = "Normal mails";
                    this.chart_Dup_DelMails.Series["BarSeriesDup"].LegendText = "Duplicate mails";
                    this.chart_Dup_DelMails.Series["BarSeriesDel"].LegendText = "Deleted mails";

                    this.chart_Dup_DelMails.Series["BarSeriesTotal"].ToolTip = "Normal mails";
                    this.chart_Dup_DelMails.Series["BarSeriesDup"].ToolTip = "Duplicate mails";
                    this.chart_Dup_DelMails.Series["BarSeriesDel"].ToolTip = "Deleted mails";

                    // Each column shows its value as a label; transparent label backgrounds keep
                    // the labels from hiding bars behind them.
                    this.chart_Dup_DelMails.Series["BarSeriesTotal"].IsValueShownAsLabel = true;
                    this.chart_Dup_DelMails.Series["BarSeriesDup"].IsValueShownAsLabel = true;
                    this.chart_Dup_DelMails.Series["BarSeriesDel"].IsValueShownAsLabel = true;

                    this.chart_Dup_DelMails.Series["BarSeriesTotal"].LabelBackColor = Color.Transparent;
                    this.chart_Dup_DelMails.Series["BarSeriesDup"].LabelBackColor = Color.Transparent;
                    this.chart_Dup_DelMails.Series["BarSeriesDel"].LabelBackColor = Color.Transparent;

                    this.chart_Dup_DelMails.ChartAreas[0].AxisX.IsMarginVisible = true;
                    // Word-wrapping lets long file names on the X axis break over lines.
                    this.chart_Dup_DelMails.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.WordWrap;
                    this.chart_Dup_DelMails.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    this.chart_Dup_DelMails.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    // When the dictionary is null, the styled series stay empty and the panel and
                    // chart visibility are not changed.
                    if (objAllFilesMailCountInformation != null)
                    {
                        foreach (string Key in objAllFilesMailCountInformation.Keys)
                        {
                            objMailsCountInfo = objAllFilesMailCountInformation[Key];
                            // Only the total series gets an X value, the file name without its
                            // folder. The duplicate and deleted series add Y values only and line
                            // up with it by point index, one point per file in each series.
                            this.chart_Dup_DelMails.Series["BarSeriesTotal"].Points.AddXY(Path.GetFileName(Key), objMailsCountInfo.NormalMailCount);
                            this.chart_Dup_DelMails.Series["BarSeriesDup"].Points.AddY(objMailsCountInfo.DupMailCount);
                            this.chart_Dup_DelMails.Series["BarSeriesDel"].Points.AddY(objMailsCountInfo.DelMailCount);
                        }

                        this.chart_Dup_DelMails.Legends[0].Enabled = true;
                        this.chart_Dup_DelMails.Titles[0].Visible = false;
                        this.chart_Dup_DelMails.Legends[0].Docking = Docking.Bottom;
                        this.chart_Dup_DelMails.Titles[0].Text = "Mail Duplicate/Deleted Status";
                     
                        // Recomputes axis minimums, maximums and intervals from the new points, so
                        // the axes stay in step with the new data.
                        this.chart_Dup_DelMails.ResetAutoValues();

                        this.pnlMailTypeHead.Visible = true;
                        this.chart_Dup_DelMails.Visible = true;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
                objAllFilesMailCountInformation = null;
                objMailsCountInfo = null;
            }
        }

        /// <summary>
        /// Draws the column chart of the mails time line
        /// </summary>
        /// <param name="p_obj">Passes the mail count per period</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateBarChart_MailDuration(object p_obj)
        {
            string FUNCTION_NAME = "UpdateBarChart_MailDuration";
            string Value = string.Empty;
            int ipointer = 0;
            // Keys are period labels for the X axis; values are mail counts held as strings.
            Dictionary<string, string> objAllFilesMailCountInformation = null;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateChartUI(UpdateBarChart_MailDuration), new object[] { p_obj });
                }
                else
                {
                    // A non-Dictionary<string, string> argument throws here and is logged without
                    // the chart being touched.
                    objAllFilesMailCountInformation = (Dictionary<string, string>)p_obj;

                    this.chart_MailDuration.BorderlineDashStyle = ChartDashStyle.Solid;
                    this.chart_MailDuration.BorderlineColor = Color.Black;
                    // Clearing drops the previous timeline before the single column series is
                    // rebuilt.
                    this.chart_MailDuration.Series.Clear();
                    this.chart_MailDuration.Series.Add("BarSeriesDuration");

                    this.chart_MailDuration.Series["BarSeriesDuration"].ChartType = SeriesChartType.Column;

                    this.chart_MailDuration.Series["BarSeriesDuration"].LegendText = "Mails";

                    this.chart_MailDuration.Series["BarSeriesDuration"].IsValueShownAsLabel = true;

                    this.chart_MailDuration.Series["BarSeriesDuration"].LabelBackColor = Color.Transparent;

                    this.chart_MailDuration.ChartAreas[0].AxisX.IsMarginVisible = true;
                    this.chart_MailDuration.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.WordWrap;
                    this.chart_MailDuration.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    this.chart_MailDuration.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    if (objAllFilesMailCountInformation != null)
                    {
                        foreach (string Key in objAllFilesMailCountInformation.Keys)
                        {
                            // The count string is parsed with Convert.ToInt64. A non-numeric value
                            // throws FormatException, and the outer catch ends the loop with only
                            // the points added so far.
                            Value = objAllFilesMailCountInformation[Key];
                            // The formatted string from GetNumberInFormat is used for both the Y
                            // value and the tooltip of the point.
                            Value = m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(Value));
                            this.chart_MailDuration.Series["BarSeriesDuration"].Points.AddXY(Key, Value);
                            // ipointer follows the points added, one per key, so the tooltip lands
                            // on the point just added.
                            this.chart_MailDuration.Series["BarSeriesDuration"].Points[ipointer++].ToolTip = Value.ToString();
                        }
                        // With a single series the legend is turned off; the docking setting only
                        // matters if it is turned back on.
                        this.chart_MailDuration.Legends[0].Enabled = false;
                        this.chart_MailDuration.Titles[0].Visible = false;
                        this.chart_MailDuration.Legends[0].Docking = Docking.Bottom;
                        this.chart_MailDuration.Titles[0].Text = "Mails Time Line ";
                        
                        // Axis ranges are recomputed after the new columns are in.
                        this.chart_MailDuration.ResetAutoValues();

                        this.pnlMailDurationHead.Visible = true;
                        this.chart_MailDuration.Visible = true;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
                objAllFilesMailCountInformation = null;
                Value = null;
            }
        }
        /// <summary>
        /// Displays the recent dashboard logs
        /// </summary>
        /// <param name="p_obj">Passes the logs table</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateRecentDashBoard(object p_obj)
        {
            string FUNCTION_NAME = "UpdateRecentDashBoard";
            DataTable objDtLogList = null;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateChartUI(UpdateRecentDashBoard), new object[] { p_obj });
                }
                else
                {
                    // A non-DataTable argument throws InvalidCastException and is logged; the grid
                    // keeps its previous data.
                    objDtLogList = (DataTable)p_obj;
                    // The logs table is handed to the grid as its data source, then the grid is
                    // refreshed and shown.
                    this.dgv_LastUpdatesLogs.SetVirtualDataSource(objDtLogList);
                    this.dgv_LastUpdatesLogs.UpdateSysGridView();
                    this.dgv_LastUpdatesLogs.Visible = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
            }
        }

        /// <summary>
        /// Renders the charts using thread
        /// </summary>
        /// <param name="p_objChartType">Passes the MailExaminer.Classes.ChartType</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateChartThread(object p_objChartType)
        {
            string FUNCTION_NAME = "UpdateChartThread";
            object objChartObject = null;
            MailExaminer.Classes.ChartType ChartType;
            try
            {
                // The chart type arrives as object and is unboxed here; any other type throws and
                // is logged, and nothing is drawn.
                ChartType = (MailExaminer.Classes.ChartType)p_objChartType;
                //Get the completed file info for getting all the ReaderMd5
                #region AllFiles

                DataTable objDtCompletedFiles = GetCompletedFileInfo();
                // The ReaderMD5 of every completed file is collected; it is the argument each
                // business-logic chart query is given. Convert.ToString turns a DBNull cell into
                // an empty string rather than throwing.
                List<string> objReaderList = new List<string>();
                foreach (DataRow dr in objDtCompletedFiles.Rows)
                {
                    objReaderList.Add(Convert.ToString(dr["ReaderMD5"]));
                }

                #endregion
                // A chart type without a case falls through the switch and nothing is updated. The
                // data is fetched on the calling thread, and only the Update call moves to the UI
                // thread.
                switch (ChartType)
                {
                    case MailExaminer.Classes.ChartType.MailVsAttachmentCount:
                        {
                            objChartObject = this.m_objBusinessLogic.GetFilteredAttachmentInfo_Chart(objReaderList);
                            // MailVsAttachmentCount results are handed to
                            // UpdatePieChart_MailCategory; the other cases each call one of the
                            // Update methods in this file.
                            UpdatePieChart_MailCategory(objChartObject);
                            break;
                        }
                    case MailExaminer.Classes.ChartType.AttachmentCategory:
                        {
                            // The category-to-extension map is fetched on each call and passed
                            // with the reader list to build the per-category counts.
                            Dictionary<string, MailExaminer.Classes.BusinessLogic.CategoryDetails> AttachNames = this.m_objBusinessLogic.GetCategoryWithExtentions();
                            objChartObject = this.m_objBusinessLogic.GetFilteredAttachCategory_Chart(objReaderList, AttachNames);
                            UpdatePieChart_AttachCategory(objChartObject);
                            break;
                        }
                    case MailExaminer.Classes.ChartType.MailDupCount:
                        {
                            objChartObject = this.m_objBusinessLogic.GetFilteredDupMailsAndDeletedMailsInfo_Chart(objReaderList);
                            UpdatePieChart_MailDetails(objChartObject);
                            break;
                        }
                    case MailExaminer.Classes.ChartType.MailDuration:
                        {
                            objChartObject = this.m_objBusinessLogic.GetFilteredMailsDuration_Chart(objReaderList);
                            UpdateBarChart_MailDuration(objChartObject);
                            break;
                        }
                    case MailExaminer.Classes.ChartType.RecentLogs:
                        {
                            // Recent logs do not depend on the reader list; it is still built
                            // above for every chart type.
                            DataTable objDtLogList = m_objBusinessLogic.GetRecentLogs();
                            UpdateRecentDashBoard(objDtLogList);
                            break;
                        }
                }
            }
            catch (System.Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, objException);
            }
            finally
            {
                FUNCTION_NAME = null;
            }
        }
        /// <summary>
        /// Checks if file is already present
        /// </summary>
        /// <param name="pFilePath">File Path</param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckIfFileIsPresent(string pFilePath)
        {
            // Entry and exit are logged as information, so each check writes two log lines.
            m_objLogFile.LogInformation("AllFileData---In CheckIfFileIsPresent method");
            // Stays false if the Select throws, so a failed lookup reads as "not present".
            bool result = false;
            DataRow[] drFileFound = null;
            try
            {
                // The path becomes a string literal in a DataTable filter. Single quotes are
                // doubled so the literal stays well formed: a path like C:\a'b.pst gives
                // FilePath='C:\a''b.pst'. A null path is matched as an empty string.
                drFileFound = m_objAllPresenter.AllFileDT.Select("FilePath='" + (pFilePath ?? string.Empty).Replace("'", "''") + "'");
                // Any matching row counts as present; the number of matches does not matter.
                if (drFileFound != null && drFileFound.Length > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "---CheckIfFileIsPresent ", ex);
            }
            m_objLogFile.LogInformation("AllFileData---Out CheckIfFileIsPresent method");
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link's text is the toggle state: "Details" expands the details row, and
                // anything else collapses it.
                if (linkLabelDetails.Text.Equals("Details"))
                {
                    // Row 2 of the table holds the details. AutoSize lets it grow to fit the
                    // label, and Absolute with height 0 collapses it.
                    tblGridViewDetails.RowStyles[2].SizeType = SizeType.AutoSize;
                    // The label text is set just before the row is shown.
                    SetLablText();
                    // Name and Text are switched together, and only Text is read back on the next
                    // click.
                    linkLabelDetails.Name = "Hide";
                    linkLabelDetails.Text = "Hide";
                }
                else
                {
                    // Absolute sizing is needed for the zero height to hide the row; an AutoSize
                    // row would ignore it.
                    tblGridViewDetails.RowStyles[2].SizeType = SizeType.Absolute;
                    tblGridViewDetails.RowStyles[2].Height = 0;
                    linkLabelDetails.Name = "Details";
                    linkLabelDetails.Text = "Details";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "---linkLabelDetails_LinkClicked", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLablText()
        {
            try
            {
                // The details label always gets the disconnected-connection message, whatever the
                // current status is.
                lbl_status_Details.Text = MailExaminer.Classes.MessageClass.constants.MSG_STATUS_CONNECTION_DISOCNNECTED_DETAILS;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "---SetLablText", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabel_Hide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Collapses row 2 as the else branch above does but leaves linkLabelDetails showing
            // "Hide", so the next click on that link also runs the collapse branch.
            tblGridViewDetails.RowStyles[2].SizeType = SizeType.Absolute;
            tblGridViewDetails.RowStyles[2].Height = 0;
        }

        #region Dispose
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is the designer container; it is disposed only on an explicit Dispose,
            // not from a finalizer, and only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base control disposal always runs, whether or not components existed.
            base.Dispose(disposing);
        }

        #endregion

    }
}
