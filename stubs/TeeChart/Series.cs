// Stand-in for a TeeChart Pro ActiveX series (the object behind TeeChart.ISeries, made by
// AxTChart.AddSeries): keeps its points and settings; the chart paints them.
using System;
using System.Collections;
using System.Collections.Generic;
using AxTeeChart;

namespace TeeChart
{
    public class Series : ISeries
    {
        private readonly AxTChart owner;
        private readonly SeriesFormat format;
        /// <summary>Guards the point lists: the program may add points from other threads while the chart paints.</summary>
        internal readonly object Sync = new object();
        /// <summary>Points added by AddNullXY: they hold a label but are not drawn.</summary>
        internal readonly List<bool> Nulls = new List<bool>();

        public Series(AxTChart owner, ESeriesClass seriesType)
        {
            this.owner = owner;
            SeriesType = seriesType;
            format = new SeriesFormat(this);
            format.Changed = format.Text.Changed = owner.Changed;
        }

        public bool Active { get; set; } = true;
        public uint Color { get; set; }
        public bool ColorEachPoint { get; set; }
        public int Count { get { lock (Sync) return XValues.Count; } }
        public EHorizontalAxis HorizontalAxis { get; set; }
        public Marks Marks { get; } = new Marks();
        public string Name { get; set; } = string.Empty;
        public ESeriesClass SeriesType { get; }
        public bool ShowInLegend { get; set; } = true;
        public EVerticalAxis VerticalAxis { get; set; }
        public List<double> XValues { get; } = new List<double>();
        public List<double> YValues { get; } = new List<double>();
        public List<double> ZValues { get; } = new List<double>();
        public List<string> Labels { get; } = new List<string>();
        public SeriesFormat asArrow { get { return format; } }
        public SeriesFormat asColorGrid { get { return format; } }
        public SeriesFormat asLine { get { return format; } }
        public SeriesFormat asPoint { get { return format; } }
        public SeriesFormat asPoint3D { get { return format; } }
        public SeriesFormat asShape { get { return format; } }
        public SeriesFormat asWaterfall { get { return format; } }

        /// <summary>
        /// Replaces the points with the first numPoints values of yArray; X comes from xArray or,
        /// when that is missing (Type.Missing or null), is the point index.
        /// </summary>
        public void AddArray(int numPoints, object yArray, object xArray)
        {
            double[] y = ToDoubles(yArray);
            double[] x = xArray == null || xArray == Type.Missing ? null : ToDoubles(xArray);
            int n = Math.Min(numPoints, y.Length);
            if (x != null)
                n = Math.Min(n, x.Length);
            if (x == null)
            {
                x = new double[n];
                for (int i = 0; i < n; i++)
                    x[i] = i;
            }
            SetPoints(x, y, null, n);
        }

        public void AddArray(int numPoints, object yArray)
        {
            AddArray(numPoints, yArray, null);
        }

        public void AddNullXY(double x, double y, string label)
        {
            Add(x, y, 0, label, true);
        }

        /// <summary>The point colour is not kept: points are drawn in the series colour.</summary>
        public void AddXY(double x, double y, string label, uint color)
        {
            Add(x, y, 0, label, false);
        }

        /// <summary>Pixel x of a point on the chart's bottom axis.</summary>
        public double CalcXPos(int valueIndex)
        {
            double x;
            lock (Sync)
                x = XValues[valueIndex];
            return owner.Axis.Bottom.CalcPosValue(x);
        }

        public void Clear()
        {
            lock (Sync)
            {
                ClearPoints();
            }
            owner.Changed();
        }

        private void ClearPoints()
        {
            XValues.Clear();
            YValues.Clear();
            ZValues.Clear();
            Labels.Clear();
            Nulls.Clear();
        }

        internal void SetPoints(double[] x, double[] y, double[] z, int n)
        {
            lock (Sync)
            {
                ClearPoints();
                for (int i = 0; i < n; i++)
                {
                    XValues.Add(x[i]);
                    YValues.Add(y[i]);
                    ZValues.Add(z == null ? 0 : z[i]);
                    Labels.Add(string.Empty);
                    Nulls.Add(false);
                }
            }
            owner.Changed();
        }

        internal void Add(double x, double y, double z, string label, bool isNull)
        {
            lock (Sync)
            {
                XValues.Add(x);
                YValues.Add(y);
                ZValues.Add(z);
                Labels.Add(label ?? string.Empty);
                Nulls.Add(isNull);
            }
            owner.Changed();
        }

        /// <summary>Any array or list of numbers (double[], int[], float[], List of them, ...) as doubles.</summary>
        internal static double[] ToDoubles(object values)
        {
            var result = new List<double>();
            if (values is IEnumerable)
            {
                foreach (object v in (IEnumerable)values)
                    result.Add(Convert.ToDouble(v));
            }
            return result.ToArray();
        }
    }
}
