using System;
using System.Windows.Forms;
using Logger;

namespace SysFramework.Tools.SysForm
{
    /// <summary>
    /// Base of the program's forms: a shared logger, and RegisterControlEvents, which hooks the
    /// clicks of the form's buttons (at any depth) so that each click is logged.
    /// </summary>
    public class SysForm : Form
    {
        private const string CLASS_NAME = "SysForm";

        public static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);

        public SysForm()
        {
        }

        public void RegisterControlEvents(Control.ControlCollection p_objControls)
        {
            try
            {
                foreach (Control objControl in p_objControls)
                {
                    if (objControl is ButtonBase || objControl is LinkLabel)
                    {
                        objControl.Click -= new EventHandler(Control_Click);
                        objControl.Click += new EventHandler(Control_Click);
                    }
                    if (objControl.HasChildren)
                    {
                        RegisterControlEvents(objControl.Controls);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RegisterControlEvents", ex);
            }
        }

        private void Control_Click(object sender, EventArgs e)
        {
            Control objControl = (Control)sender;
            m_objLogFile.LogInformation(Name + "." + objControl.Name + " clicked (" + objControl.Text + ")");
        }
    }
}
