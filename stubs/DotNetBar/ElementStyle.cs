// Stand-in for the DotNetBar style classes the program sets: colours by Office 2007 colour-scheme part, border and corner kinds.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2003, Office2007 }

    public enum eTitleButtonAlignment { Left, Right }

    public enum eBorderType { None, SingleLine, RoundedRectangle }

    public enum eCornerType { Inherit, Square, Rounded }

    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText, BarDockedBorder, ItemText }

    /// <summary>
    /// A colour given either directly (Color) or as a part of the Office 2007 blue scheme.
    /// </summary>
    public class ColorEx
    {
        public Color Color = Color.Empty;
        public eColorSchemePart ColorSchemePart = eColorSchemePart.None;

        public Color GetColor(Color p_objDefault)
        {
            if (!Color.IsEmpty) return Color;
            switch (ColorSchemePart)
            {
                case eColorSchemePart.PanelBackground: return Color.FromArgb(227, 239, 255);
                case eColorSchemePart.PanelBackground2: return Color.FromArgb(175, 210, 255);
                case eColorSchemePart.PanelBorder:
                case eColorSchemePart.BarDockedBorder: return Color.FromArgb(101, 147, 207);
                case eColorSchemePart.PanelText:
                case eColorSchemePart.ItemText: return Color.FromArgb(21, 66, 139);
                default: return p_objDefault;
            }
        }
    }

    /// <summary>
    /// How an area is painted: gradient from BackColor1 to BackColor2, text colour and
    /// alignment, border and corners.
    /// </summary>
    public class ElementStyle
    {
        public ColorEx BackColor1 = new ColorEx();
        public ColorEx BackColor2 = new ColorEx();
        public ColorEx BorderColor = new ColorEx();
        public ColorEx ForeColor = new ColorEx();
        public eBorderType Border = eBorderType.None;
        public eCornerType CornerType = eCornerType.Inherit;
        public StringAlignment Alignment = StringAlignment.Near;
        public int GradientAngle;
        public string Class = "";
    }
}
