/*
 * Holds the export dialog's last-used choices as plain fields: checkbox states, selected list and
 * combo indexes, the destination text and radio button states. It is Serializable, so a
 * BinaryFormatter can write the whole object to a stream and read it back.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    [Serializable()]
    internal class ExportPrevOption
    {
        internal bool checkBox_MaintainFolderHierarchy = false;        
        internal bool checkBox_CreatePrinoVex = false;
        internal bool checkBox_MergeFiles = false;
        internal bool checkBox_ExcludeDup = false;

        /// <summary>
        /// Zero-based selection indexes. The defaults of 0 select the first entry.
        /// </summary>
        internal int listView_ExportOptions_selected_index = 0;
        internal int comboBox_NamingConvention_selected_index = 0;
        internal bool groupBox_NamingConventionEnabled = true;
    
        internal string textBox_Dest = "";

        internal bool radioButton_Message = true;
        internal bool radioButton_Header = false;
        internal bool groupBox_Destination = false;
    }
}
