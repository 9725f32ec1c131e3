// Stand-in for the DevComponents DotNetBar Instrumentation KnobControl (DevComponents.Instrumentation):
// a plain control drawn as a dial. Value stays within MinValue..MaxValue and every change raises
// ValueChanged with the old and new value; dragging with the left button turns it (StartAngle and
// SweepAngle map the angle to the range). The colour and tick settings only keep their values.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.Instrumentation
{
    public enum eKnobStyle { Style1 }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(decimal oldValue, decimal newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public decimal OldValue { get; }
        public decimal NewValue { get; }
    }

    public class GradientColor
    {
        public Color Start { get; set; }
        public Color End { get; set; }
        public int GradientAngle { get; set; }
    }

    public class KnobColorTable
    {
        public GradientColor KnobFaceColor { get; } = new GradientColor { Start = Color.DimGray, End = Color.WhiteSmoke };
        public GradientColor KnobIndicatorColor { get; } = new GradientColor { Start = Color.Gray, End = Color.WhiteSmoke };
        public Color MajorTickColor { get; set; } = Color.White;
        public Color MinorTickColor { get; set; } = Color.WhiteSmoke;
    }

    public class KnobControl : Control
    {
        private decimal value;

        public KnobControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public bool AllowDecimalValueSelection { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public KnobColorTable KnobColor { get; } = new KnobColorTable();
        public eKnobStyle KnobStyle { get; set; }
        public int MajorTickAmount { get; set; }
        public decimal MaxValue { get; set; } = 100;
        public int MinorTickAmount { get; set; }
        public decimal MinValue { get; set; }
        public int SelectionDecimals { get; set; }
        public bool ShowTickLabels { get; set; }
        public int StartAngle { get; set; }
        public int SweepAngle { get; set; } = 360;

        /// <summary>Clamped to MinValue..MaxValue; a change raises ValueChanged.</summary>
        public decimal Value
        {
            get { return value; }
            set
            {
                decimal newValue = Math.Max(MinValue, Math.Min(MaxValue, value));
                if (!AllowDecimalValueSelection)
                    newValue = Math.Round(newValue, SelectionDecimals);
                if (newValue == this.value)
                    return;
                decimal oldValue = this.value;
                this.value = newValue;
                Invalidate();
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, newValue));
            }
        }

        /// <summary>Angle in degrees (clockwise from the positive x axis, as in GDI+) of a value.</summary>
        private float AngleOf(decimal v)
        {
            decimal range = MaxValue - MinValue;
            return StartAngle + (range == 0 ? 0 : (float)((v - MinValue) / range) * SweepAngle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                TurnTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                TurnTo(e.Location);
        }

        private void TurnTo(Point p)
        {
            if (SweepAngle == 0)
                return;
            double angle = Math.Atan2(p.Y - Height / 2.0, p.X - Width / 2.0) * 180 / Math.PI;
            double offset = ((angle - StartAngle) % 360 + 360) % 360;
            if (offset > Math.Abs(SweepAngle))
                return;
            Value = MinValue + (decimal)(offset / Math.Abs(SweepAngle)) * (MaxValue - MinValue);
        }

        /// <summary>
        /// Only a filled circle and a pointer line are painted. There are no ticks, tick labels,
        /// gradient blends or focus cues, which the DotNetBar knob draws from these same settings.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Math.Min(Width, Height) - 2;
            if (size <= 0)
                return;
            var face = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            using (var brush = new SolidBrush(KnobColor.KnobFaceColor.Start))
                e.Graphics.FillEllipse(brush, face);
            using (var pen = new Pen(KnobColor.KnobIndicatorColor.End, Math.Max(2, size / 20)))
            {
                double a = AngleOf(value) * Math.PI / 180;
                float cx = Width / 2f, cy = Height / 2f, r = size * 0.4f;
                e.Graphics.DrawLine(pen, cx, cy, cx + (float)Math.Cos(a) * r, cy + (float)Math.Sin(a) * r);
            }
        }
    }
}
