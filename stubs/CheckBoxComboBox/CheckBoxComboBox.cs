// Stand-in for PresentationControls.CheckBoxComboBox: a combo box whose drop-down is a list of check boxes, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PresentationControls
{
    /// <summary>
    /// How the check boxes of the drop-down look.
    /// </summary>
    public class CheckBoxProperties
    {
        public bool AutoSize;
        public ContentAlignment CheckAlign = ContentAlignment.MiddleLeft;
        public FlatStyle FlatStyle = FlatStyle.Standard;
        public Color ForeColor = SystemColors.ControlText;
        public ContentAlignment TextAlign = ContentAlignment.MiddleLeft;
    }

    /// <summary>
    /// The check box standing for one entry of the combo box's Items.
    /// </summary>
    public class CheckBoxComboBoxItem : CheckBox
    {
    }

    /// <summary>
    /// A combo box with one check box per entry of Items: dropping it down shows the check
    /// boxes; each change of a check box raises CheckBoxCheckedChanged with that box as sender.
    /// </summary>
    public class CheckBoxComboBox : ComboBox
    {
        private readonly List<CheckBoxComboBoxItem> m_lstItems = new List<CheckBoxComboBoxItem>();
        private CheckBoxProperties m_objProperties = new CheckBoxProperties();
        private ToolStripDropDown m_objPopup;
        private FlowLayoutPanel m_pnlItems;

        public event EventHandler CheckBoxCheckedChanged;

        public string DisplayMemberSingleItem { get; set; }

        public CheckBoxComboBox()
        {
            // The combo box's own list is kept out of sight; the check boxes replace it.
            DropDownHeight = 1;
        }

        public CheckBoxProperties CheckBoxProperties
        {
            get { return m_objProperties; }
            set { m_objProperties = value ?? new CheckBoxProperties(); foreach (CheckBoxComboBoxItem objItem in m_lstItems) ApplyProperties(objItem); }
        }

        /// <summary>
        /// One check box per entry of Items, in the same order.
        /// </summary>
        public List<CheckBoxComboBoxItem> CheckBoxItems
        {
            get
            {
                while (m_lstItems.Count > Items.Count)
                {
                    m_lstItems.RemoveAt(m_lstItems.Count - 1);
                }
                for (int i = 0; i < Items.Count; i++)
                {
                    if (i == m_lstItems.Count)
                    {
                        CheckBoxComboBoxItem objNew = new CheckBoxComboBoxItem();
                        objNew.CheckedChanged += new EventHandler(Item_CheckedChanged);
                        m_lstItems.Add(objNew);
                    }
                    m_lstItems[i].Text = GetItemText(Items[i]);
                    ApplyProperties(m_lstItems[i]);
                }
                return m_lstItems;
            }
        }

        private void ApplyProperties(CheckBoxComboBoxItem p_objItem)
        {
            p_objItem.AutoSize = m_objProperties.AutoSize;
            p_objItem.CheckAlign = m_objProperties.CheckAlign;
            p_objItem.FlatStyle = m_objProperties.FlatStyle;
            p_objItem.ForeColor = m_objProperties.ForeColor;
            p_objItem.TextAlign = m_objProperties.TextAlign;
        }

        private void Item_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckBoxCheckedChanged != null)
            {
                CheckBoxCheckedChanged(sender, e);
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (m_objPopup == null)
            {
                m_pnlItems = new FlowLayoutPanel();
                m_pnlItems.FlowDirection = FlowDirection.TopDown;
                m_pnlItems.WrapContents = false;
                m_pnlItems.AutoSize = true;
                ToolStripControlHost objHost = new ToolStripControlHost(m_pnlItems);
                objHost.Margin = Padding.Empty;
                objHost.Padding = Padding.Empty;
                m_objPopup = new ToolStripDropDown();
                m_objPopup.Padding = Padding.Empty;
                m_objPopup.Items.Add(objHost);
            }
            m_pnlItems.MinimumSize = new Size(Width, 0);
            m_pnlItems.Controls.Clear();
            foreach (CheckBoxComboBoxItem objItem in CheckBoxItems)
            {
                m_pnlItems.Controls.Add(objItem);
            }
            m_objPopup.Show(this, new Point(0, Height));
        }
    }
}
