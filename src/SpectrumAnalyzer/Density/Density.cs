using System;

namespace SpectrumAnalyzer.Density
{
    //****************************
    // Function of Density
    //****************************
    /// <summary>
    /// Density (persistence) display: a colour grid of trace points (columns) by level (rows, one
    /// per dB). Each new level of a column adds to its cell while the column's other cells fade,
    /// so levels that come often glow. Cell values stay in 0..1, the colour grid palette range.
    /// </summary>
    public class DensityFunction
    {
        #region Field
        /// <summary>
        /// Fade choices, indexed like EscapeFactorCoefficient.
        /// </summary>
        public static readonly String[] DensityDescription = { "Fast", "Normal", "Slow" };
        /// <summary>
        /// Number of sweeps a level takes to fade (the new level weighs 1 / coefficient).
        /// </summary>
        public static readonly Double[] EscapeFactorCoefficient = { 2.0, 5.0, 10.0 };
        /// <summary>
        /// Grid for the colour grid series: X is the point, Y the cell value, Z the row.
        /// </summary>
        public static Double[] xDensityObject;
        public static Double[] yDensityObject;
        public static Double[] zDensityObject;

        static readonly Object GridLock = new Object();
        /// <summary>
        /// Cells by [column, row].
        /// </summary>
        static Double[,] DensityGrid;
        static Int32 StartPosition = 0;
        static Int32 Rows = 101;
        #endregion

        static DensityFunction()
        {
            Make_Grid(0);
        }

        /// <summary>
        /// Empties the grid for points _StartPosition to _EndPosition and levels 0 to
        /// _LeftAxisMaximum (the top row is the reference level).
        /// </summary>
        public static void Density_Parameter_Initialize(Int32 _StartPosition, Int32 _EndPosition, Double _LeftAxisMaximum)
        {
            lock (GridLock)
            {
                StartPosition = _StartPosition;
                Rows = Math.Max(Convert.ToInt32(_LeftAxisMaximum), 1) + 1;
                Make_Grid(Math.Max(_EndPosition - _StartPosition + 1, 0));
            }
        }

        static void Make_Grid(Int32 _Columns)
        {
            DensityGrid = new Double[_Columns, Rows];
            xDensityObject = new Double[_Columns * Rows];
            yDensityObject = new Double[_Columns * Rows];
            zDensityObject = new Double[_Columns * Rows];
            for (int c = 0; c < _Columns; c++)
            {
                for (int r = 0; r < Rows; r++)
                {
                    xDensityObject[c * Rows + r] = StartPosition + c;
                    zDensityObject[c * Rows + r] = r;
                }
            }
        }

        /// <summary>
        /// Adds one level to column _Column of a trace _Columns wide (a new width empties the
        /// grid). _Level is relative to the reference level (0 = top row, -1 = one row lower);
        /// levels off the grid count on its edge rows.
        /// </summary>
        public static void Make_yDensity(Double _Level, Int32 _Column, UInt32 _Columns, Double _EscapeFactor)
        {
            if (Double.IsNaN(_Level))
            {
                return;
            }
            lock (GridLock)
            {
                if (DensityGrid.GetLength(0) != _Columns)
                {
                    Make_Grid(Convert.ToInt32(_Columns));
                }
                if (_Column < 0 || _Column >= _Columns)
                {
                    return;
                }
                double _weight = 1 / Math.Max(_EscapeFactor, 1);
                double _row = Math.Round(Math.Max(Math.Min(Rows - 1 + _Level, Rows - 1), 0));
                for (int r = 0; r < Rows; r++)
                {
                    DensityGrid[_Column, r] *= 1 - _weight;
                }
                DensityGrid[_Column, (int)_row] += _weight;
            }
        }

        /// <summary>
        /// Copies the grid into a new yDensityObject for the chart.
        /// </summary>
        public static void Assign_to_yDensityObject()
        {
            lock (GridLock)
            {
                Double[] _y = new Double[DensityGrid.Length];
                Buffer.BlockCopy(DensityGrid, 0, _y, 0, DensityGrid.Length * sizeof(Double));
                yDensityObject = _y;
            }
        }
    }
}
