/*
 * Shows one journal item read-only. AssignValues first empties every field through ClearValues,
 * then fills the header boxes from a JournalItem and hands the body to AddBody, which chooses
 * between the rich text box and the web browser. Attachments go to an AttachmentPresenter that
 * fills the toolstrip. When the presenter asks for an attachment's bytes, this control passes the
 * request on through its own EventGetSelectedAttachmentData. Each public method logs exceptions
 * instead of throwing them, and ChangeLanguage replaces the designer's label texts with resource
 * strings.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;
using SysFramework.Tools.SysMVPCommon;
using ValvoLio.Classes;
using Tarro.Windows.Forms;

namespace ValvoLio.UserControls.Journal
{
    public partial class DetailJournalView : MVPUserControlView
    {
        /// <summary>
        /// Passed to the error log together with each method's own name.
        /// </summary>
        private readonly string CLASS_NAME = "DetailJournalView";
        private AttachmentPresenter m_objAttachPresenter;

        /// <summary>
        /// The presenter's request for attachment bytes is raised again through this event, so the
        /// presenter gets whatever the outside subscriber returns.
        /// </summary>
        public delegate byte[] GetAttachmentData(object SelectedAttachmentID);
        public event GetAttachmentData EventGetSelectedAttachmentData;

        public DetailJournalView()
        {
            InitializeComponent();
            this.attachToolStrip.Renderer = new MySystemRenderer();
            this.m_objAttachPresenter = new AttachmentPresenter();
            // Links the presenter's request to the relay handler below; without it the presenter's
            // request would not be passed on through this control's event.
            this.m_objAttachPresenter.EventGetSelectedAttachmentData += new AttachmentPresenter.GetAttachmentData(m_objAttachPresenter_EventGetSelectedAttachmentData);
        }

        private void DetailJournalControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns null when nothing subscribes to EventGetSelectedAttachmentData or when the
        /// subscriber throws; the exception is logged and does not reach the presenter.
        /// </summary>
        private byte[] m_objAttachPresenter_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            string METHOD_NAME = "m_objAttachPresenter_EventGetSelectedAttachmentData";
            byte[] m_attachment = null;
            try
            {
                if (EventGetSelectedAttachmentData != null)
                {
                    m_attachment = EventGetSelectedAttachmentData(SelectedAttachmentID);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
            }

            return m_attachment;
        }

        public void ClearValues()
        {
            string METHOD_NAME = "ClearValues";
            try
            {
                // A single chained assignment sets the six header boxes and the body box to an
                // empty string.
                this.tbxEntryType.Text
                    = this.tbxSubject.Text
                    = this.tbxStart.Text
                    = this.tbxDuration.Text
                    = this.tbxCompany.Text
                    = this.tbxCategory.Text
                    = this.richTextBoxBody.Text = "";

                // Text, Rtf and the browser document are all reset, so no part of the previous
                // body stays behind, whichever format was shown.
                this.richTextBoxBody.Rtf = "";
                this.webBrowser_Body.DocumentText = "";

                // Removes every item in the strip, including the designer's toolStripLabel1 as
                // well as items the presenter added for the last journal.
                this.attachToolStrip.Items.Clear();
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
            }
        }

        public void AssignValues(object p_ObjJournal)
        {
            string METHOD_NAME = "AssignValues";
            JournalItem objJournal = null;
            ArrayList arrAttachments = null;
            string strDuration = "";
            try
            {
                // Clearing comes first because the checks below only write non-empty values, so a
                // field the new item lacks would otherwise keep the old item's text.
                ClearValues();
                // An argument that is not a JournalItem throws here; the catch logs it and the
                // view stays cleared.
                objJournal = (JournalItem)p_ObjJournal;

                arrAttachments = objJournal.Attachments;

                // Type wins, and TypeDescription is used only when Type is null or empty.
                if(!string.IsNullOrEmpty(objJournal.Type))
                    this.tbxEntryType.Text = objJournal.Type;
                else if(!string.IsNullOrEmpty(objJournal.TypeDescription))
                    this.tbxEntryType.Text = objJournal.TypeDescription;

                if (!string.IsNullOrEmpty(objJournal.Subject))
                    this.tbxSubject.Text = objJournal.Subject.Trim();
                // DateTime.MinValue means no start time, so the box stays empty.
                if(objJournal.Start !=  DateTime.MinValue)
                    this.tbxStart.Text = objJournal.Start.ToString();
                // For an integer Duration of 135, 135 / 60 = 2 and 135 % 60 = 15 give "2 hours 15
                // minutes". A Duration of 60 gives "1 hours 0 minutes".
                if (objJournal.Duration > 59)
                {
                    strDuration = (objJournal.Duration / 60) + " hours " + (objJournal.Duration % 60) + " minutes";
                }
                else
                {
                    // Covers 59 and below, including 0, which shows "0 minutes". The duration box
                    // is always written, unlike the other boxes.
                    strDuration = objJournal.Duration + " minutes";
                }
                this.tbxDuration.Text = strDuration;

                if (!string.IsNullOrEmpty(objJournal.Companies))
                    this.tbxCompany.Text = objJournal.Companies.Trim();
                if (!string.IsNullOrEmpty(objJournal.Categories))
                    this.tbxCategory.Text = objJournal.Categories.Trim();

                AddBody(objJournal.Body, objJournal.HTMLBody, objJournal.RTFBody, objJournal.BodyFormat);

                // The strip is hidden both for a null list and for an empty one.
                if (arrAttachments != null && arrAttachments.Count > 0)
                {
                    this.attachToolStrip.Visible = true;
                    m_objAttachPresenter.AddAttachments(arrAttachments, ref this.attachToolStrip);
                }
                else
                {
                    this.attachToolStrip.Visible = false;
                }

            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                p_ObjJournal = null;
                objJournal = null;
                arrAttachments = null;
            }
        }

        internal void AddBody(string PlainBody, string HTMLBody, string RTFBody, int f_bodyType)
        {
            string METHOD_NAME = "AddBody";
            try
            {
                // 1 is plain text, 2 is HTML and 3 is RTF; any other value falls back to plain
                // text. Both controls fill the same panel, so each case makes only one of them
                // visible.
                switch(f_bodyType)
                {
                    case 1://Text
                        this.richTextBoxBody.Visible = true;
                        this.webBrowser_Body.Visible = false;
                        this.richTextBoxBody.Text = PlainBody;
                        break;
                    case 2://HTML
                        this.richTextBoxBody.Visible = false;
                        this.webBrowser_Body.Visible = true;
                        this.webBrowser_Body.DocumentText = HTMLBody;
                        break;
                    case 3://RTF
                        this.richTextBoxBody.Visible = true;
                        this.webBrowser_Body.Visible = false;
                        this.richTextBoxBody.Rtf = RTFBody;
                        break;
                    default:
                        this.richTextBoxBody.Visible = true;
                        this.webBrowser_Body.Visible = false;
                        this.richTextBoxBody.Text = PlainBody;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
            }
        }
        

        public void ChangeLanguage()
        {
            string METHOD_NAME = "ChangeLanguage";
            try
            {
                // If a lookup throws partway through, the labels already set stay translated and
                // the rest keep their earlier text.
                this.lblHeader_Subject.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_SUBJECT;
                this.lblHeader_Attach.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_ATTACH;
                this.lblHeader_Category.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_CATEGORY;
                this.lblHeader_Company.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_COMPANY;
                this.lblHeader_Duration.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_DURATION;
                this.lblHeader_Entry.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_ENTRY;
                this.lblHeader_Start.Text = ResourceFetcher.JournalOtherProperty.JOURNAL_HEADER_START;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
            }
        }
    }
}
