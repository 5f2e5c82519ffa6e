// Stand-in for the WinForms chart control: titles, legend and series of points, drawn as a pie/doughnut or as columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Column, Bar, Line, Pie, Doughnut }
    public enum Docking { Top, Right, Bottom, Left }
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4, LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public class Grid { public bool Enabled = true; }
    public class Axis { public Grid MajorGrid = new Grid(); public bool IsMarginVisible = true; public LabelAutoFitStyles LabelAutoFitStyle; }
    public class ChartArea3DStyle { public bool Enable3D; public LightStyle LightStyle; }

    public class ChartArea
    {
        public string Name;
        public ChartArea3DStyle Area3DStyle = new ChartArea3DStyle();
        public Axis AxisX = new Axis();
        public Axis AxisY = new Axis();
    }

    public class Legend { public string Name; public bool Enabled = true; public Docking Docking = Docking.Right; }

    public class Title
    {
        public string Name;
        public string Text;
        public bool Visible = true;
        public ContentAlignment Alignment = ContentAlignment.MiddleCenter;
        public Color BackColor, BorderColor, ForeColor = Color.Black, ShadowColor;
        public Font Font;
    }

    public class DataPoint
    {
        public object XValue;
        public double YValue;
        public string ToolTip;
        public string LegendText;
    }

    public class DataPointCollection : List<DataPoint>
    {
        private static double ToDouble(object p_obj)
        {
            double dbl;
            return double.TryParse(Convert.ToString(p_obj), out dbl) ? dbl : 0;
        }

        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint { XValue = xValue, YValue = yValue.Length > 0 ? ToDouble(yValue[0]) : 0 });
            return Count - 1;
        }

        public int AddY(params object[] yValue)
        {
            return AddXY(Count + 1, yValue);
        }
    }

    public class Series
    {
        public string Name;
        public SeriesChartType ChartType = SeriesChartType.Column;
        public DataPointCollection Points = new DataPointCollection();
        public string LegendText;
        public string ToolTip;
        public Color LabelBackColor;
        public bool IsValueShownAsLabel;
        private readonly Dictionary<string, string> m_dictCustomProperties = new Dictionary<string, string>();
        public Series(string p_strName) { Name = p_strName; }
        /// <summary>Custom attributes of the series (e.g. PieStartAngle).</summary>
        public string this[string name]
        {
            get { string v; return m_dictCustomProperties.TryGetValue(name, out v) ? v : null; }
            set { m_dictCustomProperties[name] = value; }
        }
    }

    public class SeriesCollection : List<Series>
    {
        /// <summary>
        /// A name that no series has makes First throw InvalidOperationException here, whereas the
        /// real SeriesCollection throws ArgumentException.
        /// </summary>
        public Series this[string name] { get { return this.First(s => s.Name == name); } }
        public Series Add(string name) { Series s = new Series(name); Add(s); return s; }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] s_arrPalette = { Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.Goldenrod, Color.MediumPurple, Color.Teal, Color.Chocolate, Color.SlateGray };

        public List<ChartArea> ChartAreas = new List<ChartArea>();
        public List<Legend> Legends = new List<Legend>();
        public List<Title> Titles = new List<Title>();
        public SeriesCollection Series = new SeriesCollection();
        public ChartColorPalette Palette;
        public Color[] PaletteCustomColors = new Color[0];
        public Color BorderlineColor;
        public ChartDashStyle BorderlineDashStyle;
        public GradientStyle BackGradientStyle;

        public Chart() { DoubleBuffered = true; BackColor = Color.White; }

        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// This only requests a repaint, while the real chart resets its automatically computed
        /// values.
        /// </summary>
        public void ResetAutoValues() { Invalidate(); }

        private Color ColorAt(int i)
        {
            Color[] arr = PaletteCustomColors != null && PaletteCustomColors.Length > 0 ? PaletteCustomColors : s_arrPalette;
            return arr[i % arr.Length];
        }

        /// <summary>
        /// Painting differs from the real chart in several ways. It ignores ChartAreas, the 3D
        /// style, legend Docking, the Palette enum, title alignment and colours, and value labels.
        /// Only the first non-empty pie or doughnut series is drawn, and any other series type,
        /// Line and Bar included, is drawn as columns.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle area = ClientRectangle;
            Font font = Font;
            foreach (Title t in Titles.Where(x => x.Visible && !string.IsNullOrEmpty(x.Text)))
            {
                g.DrawString(t.Text, t.Font ?? font, Brushes.Black, area.X + 4, area.Y + 2);
                area = new Rectangle(area.X, area.Y + 20, area.Width, Math.Max(0, area.Height - 20));
            }
            List<Tuple<string, Color>> legend = new List<Tuple<string, Color>>();
            Series pie = Series.FirstOrDefault(s => (s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut) && s.Points.Count > 0);
            if (pie != null)
            {
                double total = pie.Points.Sum(p => Math.Max(0, p.YValue));
                int size = Math.Max(10, Math.Min(area.Width / 2, area.Height) - 8);
                Rectangle r = new Rectangle(area.X + 8, area.Y + 4, size, size);
                float start = 0;
                for (int i = 0; i < pie.Points.Count; i++)
                {
                    float sweep = total > 0 ? (float)(360 * Math.Max(0, pie.Points[i].YValue) / total) : 0;
                    using (Brush b = new SolidBrush(ColorAt(i))) g.FillPie(b, r, start, sweep);
                    start += sweep;
                    legend.Add(Tuple.Create(pie.Points[i].LegendText ?? Convert.ToString(pie.Points[i].XValue), ColorAt(i)));
                }
            }
            else
            {
                // Each series becomes one column, sized by the sum of its points against the
                // largest single point and capped at full height. The real chart draws a column
                // for each point.
                List<Series> bars = Series.Where(s => s.Points.Count > 0).ToList();
                double max = bars.SelectMany(s => s.Points).Select(p => p.YValue).DefaultIfEmpty(0).Max();
                int slot = bars.Count == 0 ? 0 : Math.Max(4, (area.Width / 2) / bars.Count);
                for (int i = 0; i < bars.Count; i++)
                {
                    double y = bars[i].Points.Sum(p => p.YValue);
                    int h = max > 0 ? (int)((area.Height - 10) * Math.Min(1, y / max)) : 0;
                    using (Brush b = new SolidBrush(ColorAt(i))) g.FillRectangle(b, area.X + 8 + i * slot, area.Bottom - h - 2, slot - 4, h);
                    legend.Add(Tuple.Create(bars[i].LegendText ?? bars[i].Name, ColorAt(i)));
                }
            }
            if (Legends.Any(l => l.Enabled))
            {
                int y = area.Y + 4;
                foreach (Tuple<string, Color> item in legend)
                {
                    using (Brush b = new SolidBrush(item.Item2)) g.FillRectangle(b, area.X + area.Width / 2 + 8, y + 3, 10, 10);
                    g.DrawString(item.Item1, font, Brushes.Black, area.X + area.Width / 2 + 22, y);
                    y += 16;
                }
            }
        }
    }
}
