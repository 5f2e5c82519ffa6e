// Plain stand-in for the DSOFramer ActiveX control (Office documents inside a window); no Office host exists here.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DSOFramer
{
    public enum dsoActivationPolicy
    {
        dsoDefaultBehavior = 0,
        dsoKeepUIActiveOnAppDeactive = 1,
        dsoCompDeactivateOnLostFocus = 2,
        dsoIPDeactivateOnCompDeactive = 4
    }

    /// <summary>
    /// The COM class of the control. Without the registered ActiveX control, creating it fails
    /// as COM does for a class that is not registered.
    /// </summary>
    public class FramerControlClass
    {
        public FramerControlClass()
        {
            throw new COMException("Class not registered: the DSOFramer ActiveX control is not available on this system.", unchecked((int)0x80040154));
        }
    }
}

namespace AxDSOFramer
{
    /// <summary>
    /// Window of the Office viewer: without Office it names the opened document instead of
    /// showing it.
    /// </summary>
    public class AxFramerControl : Control, ISupportInitialize
    {
        private readonly Label m_lblDocument = new Label();

        public AxFramerControl()
        {
            m_lblDocument.Dock = DockStyle.Fill;
            m_lblDocument.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(m_lblDocument);
        }

        public AxHost.State OcxState { get; set; }
        public bool Menubar { get; set; }
        public bool MenuAccelerators { get; set; }
        public bool Toolbars { get; set; }
        public bool Titlebar { get; set; }
        public DSOFramer.dsoActivationPolicy ActivationPolicy { get; set; }

        public void Open(object p_objDocument)
        {
            string strPath = Convert.ToString(p_objDocument);
            if (!File.Exists(strPath))
            {
                throw new FileNotFoundException("Document not found.", strPath);
            }
            m_lblDocument.Text = Path.GetFileName(strPath) + Environment.NewLine + "(no Office viewer on this system)";
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
