using TORTEZA.SysMessagingItems;

namespace MailExaminer.UserControls
{
    partial class AttachmentsList
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing releases only the designer components container. Forms created at run
            // time, such as the progress dialogs, are not disposed here.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new SysFramework.Tools.NonFlickerSplitContainer();
            this.dataGridView_AttachmentsItems = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.m_sysAttachmentPreviewTabControl = new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysAttachmentPreviewTabControl();
            this.backgroundWorker_EportAttachments = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_AttachmentsItems)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.dataGridView_AttachmentsItems);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.m_sysAttachmentPreviewTabControl);
			this.splitContainer1.Panel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.splitContainer1.Size = new System.Drawing.Size(724, 432);
			this.splitContainer1.SplitterDistance = 196;
			this.splitContainer1.TabIndex = 1;
			// 
			// dataGridView_AttachmentsItems
			// 
			this.dataGridView_AttachmentsItems.AllowSort = true;
			this.dataGridView_AttachmentsItems.AllowUserToAddRows = false;
			this.dataGridView_AttachmentsItems.AllowUserToDeleteRows = false;
			this.dataGridView_AttachmentsItems.AllowUserToOrderColumns = true;
			this.dataGridView_AttachmentsItems.AllowUserToResizeRows = false;
			this.dataGridView_AttachmentsItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView_AttachmentsItems.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView_AttachmentsItems.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView_AttachmentsItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView_AttachmentsItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView_AttachmentsItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView_AttachmentsItems.EnableHeadersVisualStyles = false;
			this.dataGridView_AttachmentsItems.GridColor = System.Drawing.Color.Orange;
			this.dataGridView_AttachmentsItems.Location = new System.Drawing.Point(0, 0);
			this.dataGridView_AttachmentsItems.Margin = new System.Windows.Forms.Padding(0);
			this.dataGridView_AttachmentsItems.MultiSelect = false;
			this.dataGridView_AttachmentsItems.Name = "dataGridView_AttachmentsItems";
			this.dataGridView_AttachmentsItems.PagingSize = 0;
			this.dataGridView_AttachmentsItems.ReadOnly = true;
			this.dataGridView_AttachmentsItems.RowHeadersVisible = false;
			this.dataGridView_AttachmentsItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView_AttachmentsItems.Size = new System.Drawing.Size(724, 196);
			this.dataGridView_AttachmentsItems.TabIndex = 0;
			this.dataGridView_AttachmentsItems.VirtualMode = true;
			this.dataGridView_AttachmentsItems.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_AttachmentsItems_RowsAdded);
			this.dataGridView_AttachmentsItems.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_AttachmentsItems_DataError);
			this.dataGridView_AttachmentsItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_AttachmentsItems_CellClick);
			this.dataGridView_AttachmentsItems.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridView_AttachmentsItems_DataBindingComplete);
			this.dataGridView_AttachmentsItems.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView_AttachmentsItems_RowsRemoved);
			this.dataGridView_AttachmentsItems.SelectionChanged += new System.EventHandler(this.dataGridView_AttachmentsItems_SelectionChanged);
			this.dataGridView_AttachmentsItems.MouseEnter += new System.EventHandler(this.dataGridView_AttachmentsItems_MouseEnter);
			this.dataGridView_AttachmentsItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView_AttachmentsItems_KeyUp);
			// 
			// m_sysAttachmentPreviewTabControl
			// 
			this.m_sysAttachmentPreviewTabControl.BackColor = System.Drawing.Color.Transparent;
			this.m_sysAttachmentPreviewTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_sysAttachmentPreviewTabControl.IsBusy = false;
			this.m_sysAttachmentPreviewTabControl.IsDisplayed = false;
			this.m_sysAttachmentPreviewTabControl.Location = new System.Drawing.Point(0, 0);
			this.m_sysAttachmentPreviewTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.m_sysAttachmentPreviewTabControl.Name = "m_sysAttachmentPreviewTabControl";
			this.m_sysAttachmentPreviewTabControl.ShowAttachmentPropertiesView = false;
			this.m_sysAttachmentPreviewTabControl.ShowCommentsView = false;
			this.m_sysAttachmentPreviewTabControl.ShowContactPropertyView = false;
			this.m_sysAttachmentPreviewTabControl.ShowHexView = false;
			this.m_sysAttachmentPreviewTabControl.ShowMailPropertiesView = false;
			this.m_sysAttachmentPreviewTabControl.ShowNormalAttachmentView = false;
			this.m_sysAttachmentPreviewTabControl.ShowNormalContactView = false;
			this.m_sysAttachmentPreviewTabControl.ShowNormalMailView = false;
			this.m_sysAttachmentPreviewTabControl.Size = new System.Drawing.Size(724, 232);
			this.m_sysAttachmentPreviewTabControl.TabIndex = 0;
			this.m_sysAttachmentPreviewTabControl.TabsVisibility = null;
			this.m_sysAttachmentPreviewTabControl.ViewContainer = null;
			this.m_sysAttachmentPreviewTabControl.ViewParent = null;
			// 
			// backgroundWorker_EportAttachments
			// 
			this.backgroundWorker_EportAttachments.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_EportAttachments_DoWork);
			// 
			// AttachmentsList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.splitContainer1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = CLASS_NAME;
			this.Size = new System.Drawing.Size(724, 432);
			this.Load += new System.EventHandler(this.AttachmentsList_Load);
			this.Resize += new System.EventHandler(this.AttachmentsList_Resize);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_AttachmentsItems)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion

        /// <summary>
        /// splitContainer1 is the target of SetFocusToControl. Panel1 holds the grid and Panel2
        /// holds the preview.
        /// </summary>
        private SysFramework.Tools.NonFlickerSplitContainer splitContainer1;
        private System.ComponentModel.BackgroundWorker backgroundWorker_EportAttachments;
        /// <summary>
        /// The grid is public because the host binds data to it and reads m_dtCacheSource through
        /// it.
        /// </summary>
        public SysFramework.Tools.SysDataGridView.SysDataGridView dataGridView_AttachmentsItems;
        private SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysAttachmentPreviewTabControl m_sysAttachmentPreviewTabControl;
    }
}
