using System.Collections.Generic;
using System.Data;
using System.Drawing;
using MailExaminer.Classes;
using MailExaminer.Forms;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// The delegate types of AllFileData's events and the tabs it shows, typed after the handlers the main window wires to them.
    /// </summary>
    public partial class AllFileData
    {
        internal delegate Image GetImageDelegate(ContextMenuClass.RequiredImage objImageRequired);
        internal delegate void OnSearchRightClick();
        internal delegate void OnViewClickDelegate(ClickedType p_objClicked);
        internal delegate void OnLinkClick();
        internal delegate void OnFileScanCompleted();
        internal delegate DataTable GetE01FilesDTDelegate(List<string> E01FilePaths);
        internal delegate void ScanFilesDelegate(Dictionary<string, E01FileDetails.E01FileInfo> SelectedFilesFromE01);
        private delegate void SetActiveTabDelegate(Tabs p_tab);
        private delegate void UpdateUI();
        private delegate void UpdateChartUI(object p_obj);
        private delegate void NoParamDelegate();

        /// <summary>The tabs of the dashboard control.</summary>
        internal enum Tabs
        {
            DashBoard,
            Files
        }
    }
}
