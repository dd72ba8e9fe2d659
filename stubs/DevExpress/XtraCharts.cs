// Stand-in for the DevExpress chart control (XtraCharts), which no package registry here serves:
// only the types and members that the status window uses. The chart draws one labelled bar per
// SeriesPoint of its first series.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class SeriesPoint
    {
        public SeriesPoint(string argument, double[] values)
        {
            Argument = argument;
            Values = values;
        }

        public string Argument { get; }
        public double[] Values { get; }
    }

    public class SeriesPointCollection
    {
        private readonly List<SeriesPoint> points = new List<SeriesPoint>();

        internal event EventHandler Changed;

        public int Count
        {
            get { lock (points) return points.Count; }
        }

        public SeriesPoint this[int index]
        {
            get { lock (points) return points[index]; }
        }

        public void Clear()
        {
            lock (points)
                points.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddRange(SeriesPoint[] items)
        {
            lock (points)
                points.AddRange(items);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal SeriesPoint[] ToArray()
        {
            lock (points)
                return points.ToArray();
        }
    }

    public class Series : ISupportInitialize
    {
        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Axis
    {
        public string VisibleInPanesSerializable { get; set; }
    }

    public class XYDiagram : ISupportInitialize
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Legend
    {
        public DefaultBoolean Visibility { get; set; }
    }

    public class ChartControl : Control, ISupportInitialize
    {
        private Series[] series = new Series[0];

        public ChartControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public XYDiagram Diagram { get; set; }
        public Legend Legend { get; } = new Legend();

        public Series[] SeriesSerializable
        {
            get { return series; }
            set
            {
                series = value;
                foreach (Series s in series)
                    s.Points.Changed += (sender, e) => Redraw();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Redraw()
        {
            if (!IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)Invalidate);
            else
                Invalidate();
        }

        /// <summary>
        /// A horizontal bar a point: its argument on the left, the bar scaled to the largest
        /// value, the value at the bar's end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Only the first series is painted, and Diagram, its axes and Legend are never read,
            // so Legend.Visibility has no effect in this stub, unlike the real ChartControl, which
            // draws every series and shows axes and a legend.
            SeriesPoint[] points = series.Length > 0 ? series[0].Points.ToArray() : new SeriesPoint[0];
            if (points.Length == 0)
                return;

            const int margin = 8;
            float label_width = points.Max(p => e.Graphics.MeasureString(p.Argument, Font).Width);
            float row = Math.Min(30, (Height - 2 * margin) / (float)points.Length);
            double max = Math.Max(1, points.Max(p => p.Values[0]));
            float bar_space = Math.Max(10, Width - label_width - 4 * margin - 40);

            for (int i = 0; i < points.Length; i++)
            {
                float top = margin + i * row;
                float width = (float)(points[i].Values[0] / max * bar_space);
                e.Graphics.DrawString(points[i].Argument, Font, Brushes.Black, margin, top + row / 4);
                e.Graphics.FillRectangle(Brushes.SteelBlue, 2 * margin + label_width, top + row / 6, width, row * 2 / 3);
                e.Graphics.DrawString(points[i].Values[0].ToString(), Font, Brushes.Black, 3 * margin + label_width + width, top + row / 4);
            }
        }
    }
}
