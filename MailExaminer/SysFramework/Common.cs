/*
 * Holds shared static settings: a focus color, the satellite assembly's file name, and a button
 * image resource name prefixed with that assembly's name.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Resources;
using log4net;
using Cursors = System.Windows.Forms.Cursors;

namespace SysFramework
{
    public class Common
    {
        public static Color FocusColor = Color.Red;
        public static string SatelliteDllName = "SatelliteAssembly.dll";
        public static string SatelliteButtonImage = "SatelliteAssembly.OUTLOOKBUTTONHIGHLIGHT.png";
    }
}
