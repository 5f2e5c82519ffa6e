/*
 * A fixed-size modal dialog that offers a list of printer names and a copy count. The caller fills
 * the list with AddPrinters before showing the dialog. After OK, it reads the choice back through
 * GetSelectedPrinter and GetNumberOfCopy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    /// <summary>Picks the printer and the number of copies for a print export.</summary>
    internal class PrintOptions : Form
    {
        internal ImageList imageListPrinterOptions;
        private ComboBox comboBox_Printers;
        private NumericUpDown numericUpDown_Copies;

        public PrintOptions()
        {
            Text = "Print Options";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(360, 130);
            Controls.Add(new Label { Text = "Printer :", Location = new Point(12, 15), AutoSize = true });
            comboBox_Printers = new ComboBox { Location = new Point(100, 12), Width = 248, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(new Label { Text = "Copies :", Location = new Point(12, 48), AutoSize = true });
            // The copy count is held between 1 and 999 and starts at 1, so GetNumberOfCopy never
            // returns less than 1.
            numericUpDown_Copies = new NumericUpDown { Location = new Point(100, 45), Minimum = 1, Maximum = 999, Value = 1 };
            // Each button sets DialogResult itself, so either one ends ShowDialog without a click
            // handler. AcceptButton and CancelButton map Enter and Escape to them.
            Button btnOk = new Button { Text = "OK", Location = new Point(192, 90), Size = new Size(75, 28), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(273, 90), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { comboBox_Printers, numericUpDown_Copies, btnOk, btnCancel });
        }

        /// <summary>
        /// Replaces any earlier list and selects the first name, so a selection exists whenever at
        /// least one printer was given. An empty list leaves nothing selected.
        /// </summary>
        internal void AddPrinters(List<string> p_lstPrinters)
        {
            comboBox_Printers.Items.Clear();
            foreach (string strPrinter in p_lstPrinters) comboBox_Printers.Items.Add(strPrinter);
            if (comboBox_Printers.Items.Count > 0) comboBox_Printers.SelectedIndex = 0;
        }

        internal string GetSelectedPrinter()
        {
            // Convert.ToString turns a null SelectedItem, as with an empty list, into an empty
            // string rather than null.
            return Convert.ToString(comboBox_Printers.SelectedItem);
        }

        internal int GetNumberOfCopy()
        {
            return (int)numericUpDown_Copies.Value;
        }
    }
}
