using CustomizeButtons;
using System;
using Unit;

namespace SpectrumAnalyzer.Waterfall
{
    //****************************
    // Function of Waterfall
    //****************************
    /// <summary>
    /// Waterfall display: a colour grid of trace points (columns) by sweep (rows). The newest
    /// sweep is the top row and older ones move down; the oldest of WaterfallDepth drops out.
    /// </summary>
    public class WaterfallFunction
    {
        #region Field
        /// <summary>
        /// Sweeps kept; row z = 0..100 on the 0..100 left axis.
        /// </summary>
        public const Int32 WaterfallDepth = 101;
        /// <summary>
        /// Levels from -DynamicRange to 0 (relative to the reference level) span the palette.
        /// </summary>
        const Double DynamicRange = 100;
        /// <summary>
        /// Grid for the colour grid series: X is the point position, Y the colour value (0..1), Z
        /// the row.
        /// </summary>
        public static Double[] xWaterfallObject;
        public static Double[] yWaterfallObject;
        public static Double[] zWaterfallObject;

        static readonly Object GridLock = new Object();
        /// <summary>
        /// Levels by [sweep][column], used as a ring; NaN is no data.
        /// </summary>
        static Double[][] WaterfallRows;
        /// <summary>
        /// Ring slot of the sweep being filled.
        /// </summary>
        static Int32 CurrentWaterfallIndex;
        static Double StartPosition = 0;
        static Double EndPosition = 0;
        #endregion

        static WaterfallFunction()
        {
            Make_Grid(0);
        }

        /// <summary>
        /// Empties the waterfall; its columns spread evenly from _StartPosition to _EndPosition.
        /// </summary>
        public static void Waterfall_Parameter_Initialize(Int32 _StartPosition, Double _EndPosition)
        {
            lock (GridLock)
            {
                StartPosition = _StartPosition;
                EndPosition = _EndPosition;
                Make_Grid(Math.Max(Convert.ToInt32(_EndPosition - _StartPosition) + 1, 0));
            }
        }

        static void Make_Grid(Int32 _Columns)
        {
            WaterfallRows = new Double[WaterfallDepth][];
            for (int r = 0; r < WaterfallDepth; r++)
            {
                WaterfallRows[r] = new Double[_Columns];
                for (int c = 0; c < _Columns; c++)
                {
                    WaterfallRows[r][c] = Double.NaN;
                }
            }
            CurrentWaterfallIndex = 0;
            xWaterfallObject = new Double[_Columns * WaterfallDepth];
            yWaterfallObject = new Double[_Columns * WaterfallDepth];
            zWaterfallObject = new Double[_Columns * WaterfallDepth];
            double _step = _Columns > 1 ? (EndPosition - StartPosition) / (_Columns - 1) : 0;
            for (int z = 0; z < WaterfallDepth; z++)
            {
                for (int c = 0; c < _Columns; c++)
                {
                    xWaterfallObject[z * _Columns + c] = StartPosition + c * _step;
                    zWaterfallObject[z * _Columns + c] = z;
                }
            }
        }

        /// <summary>
        /// Puts the level (relative to the reference level) of column _Column into the sweep
        /// being filled; a trace of another width (_Columns) empties the waterfall first.
        /// </summary>
        public static void Make_yWaterfall(Double _Level, Int32 _Column, UInt32 _Columns)
        {
            lock (GridLock)
            {
                if (WaterfallRows[0].Length != _Columns)
                {
                    if (EndPosition <= StartPosition)
                    {
                        EndPosition = StartPosition + _Columns - 1;
                    }
                    Make_Grid(Convert.ToInt32(_Columns));
                }
                if (_Column >= 0 && _Column < _Columns)
                {
                    WaterfallRows[CurrentWaterfallIndex][_Column] = _Level;
                }
            }
        }

        /// <summary>
        /// Ends the sweep: the next one is filled in the oldest slot, emptied first.
        /// </summary>
        public static void Update_CurrentWaterfallIndex()
        {
            lock (GridLock)
            {
                CurrentWaterfallIndex = (CurrentWaterfallIndex + 1) % WaterfallDepth;
                for (int c = 0; c < WaterfallRows[CurrentWaterfallIndex].Length; c++)
                {
                    WaterfallRows[CurrentWaterfallIndex][c] = Double.NaN;
                }
            }
        }

        /// <summary>
        /// Builds a new yWaterfallObject: the sweep being filled on the top row (z = 100), each
        /// older one a row lower; level -DynamicRange or below is 0, the reference level and above
        /// 1, no data 0.
        /// </summary>
        public static void Assign_to_WaterfallObject()
        {
            lock (GridLock)
            {
                int _columns = WaterfallRows[0].Length;
                Double[] _y = new Double[_columns * WaterfallDepth];
                for (int _age = 0; _age < WaterfallDepth; _age++)
                {
                    Double[] _row = WaterfallRows[(CurrentWaterfallIndex - _age + WaterfallDepth) % WaterfallDepth];
                    int _z = WaterfallDepth - 1 - _age;
                    for (int c = 0; c < _columns; c++)
                    {
                        double _value = (_row[c] + DynamicRange) / DynamicRange;
                        _y[_z * _columns + c] = Double.IsNaN(_value) ? 0 : Math.Max(Math.Min(_value, 1), 0);
                    }
                }
                yWaterfallObject = _y;
            }
        }

        /// <summary>
        /// Time labels of the left axis, bottom (index 0) to top, spread evenly over the rows: the
        /// time back to that row, from _SweepTime (microseconds per sweep). _Unit gets the time
        /// unit, chosen from the bottom label. Example: 11 labels, 1000 us per sweep give "1", "0.9"
        /// .. "0" in s.
        /// </summary>
        public static void Make_Left_Axis_Labels(UInt64 _SweepTime, ref String[] _Labels, ref String _Unit)
        {
            int _count = _Labels.Length;
            _Unit = UnitConversion.ReturnPerfertUnit(SecondFunctionButtonInfo.Unit.Time, _SweepTime * (WaterfallDepth - 1));
            for (int i = 0; i < _count; i++)
            {
                double _age = _count > 1 ? (WaterfallDepth - 1) * (double)(_count - 1 - i) / (_count - 1) : 0;
                _Labels[i] = UnitConversion.ReturnValueWithUnit(_age * _SweepTime, _Unit).ToString("0.##");
            }
        }
    }
}
