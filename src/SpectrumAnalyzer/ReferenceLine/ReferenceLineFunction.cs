using SpectrumAnalyzer.Marker;
using System;
using System.IO;

namespace SpectrumAnalyzer.ReferenceLine
{
    //****************************
    // Function of Reference Line
    //****************************
    /// <summary>
    /// The reference line is a frozen copy of a trace, drawn as chart series 7.
    /// </summary>
    public class ReferenceLineFunction
    {
        #region Field
        /// <summary>
        /// Reference line of the spectrum; ReferenceLine_Initialize sizes it to the largest point count.
        /// </summary>
        public static ReferenceLineInfo ReferenceLine = new ReferenceLineInfo();
        /// <summary>
        /// Traces a reference line can be copied from (current, average, max), indexed by
        /// ReferenceLineInfo.SourceSeriesIndex.
        /// </summary>
        public static readonly String[] SeriesNameWhereReferenceLineComeFrom = { MarkFunction.SeriesNameWhereMarkerCanLive[0], MarkFunction.SeriesNameWhereMarkerCanLive[1], MarkFunction.SeriesNameWhereMarkerCanLive[2] };
        #endregion

        /// <summary>
        /// Copies the first _Size points of _SourceArray into the reference line; DataArray grows
        /// when shorter than _Size, and points past the source keep their values.
        /// </summary>
        public static void Update_ReferenceLine_DataArray(ref ReferenceLineInfo _ReferenceLine, Double[] _SourceArray, Int32 _Size)
        {
            if (_ReferenceLine.DataArray == null || _ReferenceLine.DataArray.Length < _Size)
            {
                _ReferenceLine.DataArray = new Double[_Size];
            }
            Array.Copy(_SourceArray, _ReferenceLine.DataArray, Math.Min(_Size, _SourceArray.Length));
        }

        /// <summary>
        /// Writes points _StartPosition up to (not including) _EndPosition one value per line, the
        /// layout a limit line file is read in.
        /// </summary>
        public static void Save_ReferenceLine_To_File(String _FilePath, ReferenceLineInfo _ReferenceLine, Int32 _StartPosition, Int32 _EndPosition)
        {
            StreamWriter _fileStreamWriter = new StreamWriter(_FilePath);
            if (_ReferenceLine.DataArray != null)
            {
                for (int i = Math.Max(_StartPosition, 0); i < Math.Min(_EndPosition, _ReferenceLine.DataArray.Length); i++)
                {
                    _fileStreamWriter.WriteLine(_ReferenceLine.DataArray[i]);
                }
            }
            _fileStreamWriter.Close();
        }
    }
}
