using Common;
using System;
using System.Collections.Generic;

namespace SpectrumAnalyzer.Marker
{
    /// <summary>
    /// One marker of the spectrum chart.
    /// </summary>
    public class MarkerInfo
    {
        /// <summary>
        /// Marker name, e.g. "Marker1"; the preset and record readers match markers by it.
        /// </summary>
        public String Name;
        public Boolean Enable;
        /// <summary>
        /// Trace the marker sits on: an index into MarkFunction.SeriesNameWhereMarkerCanLive.
        /// </summary>
        public Int32 SeriesIndex;
        /// <summary>
        /// Point index on the trace (absolute, from 0, not from the figure start).
        /// </summary>
        public Int32 ValueIndex;
        /// <summary>
        /// 0: placed by hand; k &gt; 0: follows the k-th highest peak.
        /// </summary>
        public Int32 AutomaticTrackingFunctionIndex;
        /// <summary>
        /// Frequency of the marker at its last readout; Reset_Markers keeps the marker on it.
        /// </summary>
        public UInt64 Value;

        public MarkerInfo(String _Name)
        {
            Name = _Name;
            Enable = false;
            SeriesIndex = 0;
            ValueIndex = 0;
            AutomaticTrackingFunctionIndex = 0;
            Value = 0;
        }
    }

    /// <summary>
    /// A delta marker shows end marker minus start marker.
    /// </summary>
    public class DeltaMarkerInfo
    {
        public Boolean Enable;
        /// <summary>
        /// Indexes into MarkFunction.MarkerOfSpectrumAnalyzer; both must always be valid.
        /// </summary>
        public Int32 StartMarkerIndex;
        public Int32 EndMarkerIndex;

        public DeltaMarkerInfo()
        {
            Enable = false;
            StartMarkerIndex = 0;
            EndMarkerIndex = 1;
        }
    }

    //****************************
    // Function of Marker
    //****************************
    /// <summary>
    /// Markers, delta markers and peak search of the spectrum chart.
    /// </summary>
    public class MarkFunction
    {
        #region Field
        /// <summary>
        /// Chart series of each marker trace (current, average, max, reference line).
        /// </summary>
        static readonly Int32[] ChartSeriesOfTrace = { 2, 3, 4, 7 };
        /// <summary>
        /// Names of the traces a marker can sit on; they are the chart series names, so a chart
        /// series is found by name.
        /// </summary>
        public static readonly String[] SeriesNameWhereMarkerCanLive = Array.ConvertAll(ChartSeriesOfTrace, _Series => Constant.SpectralAnalysisSeriesName[_Series]);
        /// <summary>
        /// Index 0 is manual placement; index k follows the k-th highest peak.
        /// </summary>
        public static readonly String[] MarkerAutomaticTrackingFunctionDescription = { "Off", "Peak 1", "Peak 2", "Peak 3", "Peak 4", "Peak 5" };
        /// <summary>
        /// Five markers (display boxes are chart series 9 to 13).
        /// </summary>
        public static MarkerInfo[] MarkerOfSpectrumAnalyzer = new MarkerInfo[5];
        /// <summary>
        /// Four delta markers (display boxes are chart series 14 to 17).
        /// </summary>
        public static DeltaMarkerInfo[] DeltaMarkerOfSpectrumAnalyzer = new DeltaMarkerInfo[4];
        #endregion

        static MarkFunction()
        {
            Marker_Initialize();
        }

        #region Markers
        /// <summary>
        /// Every marker and delta marker back to its default: "Marker1".."Marker5", off.
        /// </summary>
        public static void Marker_Initialize()
        {
            for (int i = 0; i < MarkerOfSpectrumAnalyzer.Length; i++)
            {
                MarkerOfSpectrumAnalyzer[i] = new MarkerInfo("Marker" + Convert.ToString(i + 1));
            }
            for (int i = 0; i < DeltaMarkerOfSpectrumAnalyzer.Length; i++)
            {
                DeltaMarkerOfSpectrumAnalyzer[i] = new DeltaMarkerInfo();
            }
        }

        /// <summary>
        /// After the frequency axis changed, each marker moves to the point whose frequency is
        /// nearest its last frequency (Value). _FrequencyMarks starts at point _StartPosition.
        /// </summary>
        public static void Reset_Markers(MarkerInfo[] _Marker, List<Double> _FrequencyMarks, Int32 _StartPosition)
        {
            foreach (MarkerInfo _marker in _Marker)
            {
                int _nearest = 0;
                for (int i = 1; i < _FrequencyMarks.Count; i++)
                {
                    if (Math.Abs(_FrequencyMarks[i] - _marker.Value) < Math.Abs(_FrequencyMarks[_nearest] - _marker.Value))
                    {
                        _nearest = i;
                    }
                }
                _marker.ValueIndex = _StartPosition + _nearest;
            }
        }

        /// <summary>
        /// True when the chart series of that name is a trace markers can sit on.
        /// </summary>
        public static Boolean MarkerExistsOrNot(String _SeriesName)
        {
            return Array.IndexOf(SeriesNameWhereMarkerCanLive, _SeriesName) >= 0;
        }

        /// <summary>
        /// Mark text of one chart point: the name of the first enabled marker on that series and
        /// point, or empty.
        /// </summary>
        public static String Return_Marker_Name(MarkerInfo[] _Marker, String _SeriesName, Int32 _ValueIndex)
        {
            int _trace = Array.IndexOf(SeriesNameWhereMarkerCanLive, _SeriesName);
            foreach (MarkerInfo _marker in _Marker)
            {
                if (_marker.Enable && _marker.SeriesIndex == _trace && _marker.ValueIndex == _ValueIndex)
                {
                    return _marker.Name;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// The marker settings as one line, stored in a recorded chart: per marker name, tracking
        /// index, enable (0/1), trace and point, split by Constant.SplitChar; markers split by
        /// Constant.SeparatorString.
        /// </summary>
        public static String Return_Marker_Information_String(MarkerInfo[] _Marker)
        {
            String[] _records = new String[_Marker.Length];
            for (int i = 0; i < _Marker.Length; i++)
            {
                _records[i] = _Marker[i].Name + Constant.SplitChar + _Marker[i].AutomaticTrackingFunctionIndex + Constant.SplitChar + Convert.ToInt32(_Marker[i].Enable)
                    + Constant.SplitChar + _Marker[i].SeriesIndex + Constant.SplitChar + _Marker[i].ValueIndex;
            }
            return String.Join(Constant.SeparatorString, _records);
        }

        /// <summary>
        /// Reads back Return_Marker_Information_String. Record i sets marker i when the names
        /// match and every field is valid; any other record leaves its marker unchanged.
        /// </summary>
        public static void Set_Marker_from_Information_String(MarkerInfo[] _Marker, String _InformationString)
        {
            if (String.IsNullOrEmpty(_InformationString))
            {
                return;
            }
            String[] _records = _InformationString.Split(Constant.SeparatorString.ToCharArray()[0]);
            for (int i = 0; i < Math.Min(_records.Length, _Marker.Length); i++)
            {
                String[] _fields = _records[i].Split(Constant.SplitChar);
                int _tracking, _enable, _series, _valueIndex;
                if (_fields.Length == 5 && _fields[0] == _Marker[i].Name
                    && Int32.TryParse(_fields[1], out _tracking) && _tracking >= 0 && _tracking < MarkerAutomaticTrackingFunctionDescription.Length
                    && Int32.TryParse(_fields[2], out _enable)
                    && Int32.TryParse(_fields[3], out _series) && _series >= 0 && _series < SeriesNameWhereMarkerCanLive.Length
                    && Int32.TryParse(_fields[4], out _valueIndex) && _valueIndex >= 0)
                {
                    _Marker[i].AutomaticTrackingFunctionIndex = _tracking;
                    _Marker[i].Enable = _enable != 0;
                    _Marker[i].SeriesIndex = _series;
                    _Marker[i].ValueIndex = _valueIndex;
                }
            }
        }
        #endregion

        #region Peak
        /// <summary>
        /// Peaks of _DataArray between _StartPosition and _EndPosition (inclusive, within
        /// _ArraySize), highest first; Item1 is the point index, Item2 the level. A point is a
        /// peak when, on each side, the trace drops at least _PeakExcursion (dB) below it before
        /// rising above it (a side with no points counts as dropping). When no point qualifies,
        /// the highest point is the only peak.
        /// </summary>
        public static List<Tuple<Int32, Double>> Make_Peak_List(Double[] _DataArray, Int32 _ArraySize, Double _PeakExcursion, Int32 _StartPosition, Int32 _EndPosition)
        {
            List<Tuple<Int32, Double>> _peaks = new List<Tuple<Int32, Double>>();
            int _start = Math.Max(_StartPosition, 0);
            int _end = Math.Min(_EndPosition, Math.Min(_ArraySize, _DataArray.Length) - 1);
            int _highest = -1;

            for (int i = _start; i <= _end; i++)
            {
                if (Double.IsNaN(_DataArray[i]))
                {
                    continue;
                }
                if (_highest < 0 || _DataArray[i] > _DataArray[_highest])
                {
                    _highest = i;
                }
                if (Return_Peak_Excursion(_DataArray, i, -1, _start) >= _PeakExcursion && Return_Peak_Excursion(_DataArray, i, 1, _end) >= _PeakExcursion)
                {
                    _peaks.Add(Tuple.Create(i, _DataArray[i]));
                }
            }
            if (_peaks.Count == 0 && _highest >= 0)
            {
                _peaks.Add(Tuple.Create(_highest, _DataArray[_highest]));
            }
            // Highest first; equal levels keep their left-to-right order.
            _peaks.Sort((_a, _b) => _a.Item2 != _b.Item2 ? _b.Item2.CompareTo(_a.Item2) : _a.Item1.CompareTo(_b.Item1));
            return _peaks;
        }

        /// <summary>
        /// How far the trace drops below point _Index, walking in _Direction up to _Limit, before
        /// it reaches a higher point. No points on that side gives infinity.
        /// </summary>
        static Double Return_Peak_Excursion(Double[] _DataArray, Int32 _Index, Int32 _Direction, Int32 _Limit)
        {
            if (_Index == _Limit)
            {
                return Double.PositiveInfinity;
            }
            double _lowest = _DataArray[_Index];
            for (int i = _Index + _Direction; i * _Direction <= _Limit * _Direction; i += _Direction)
            {
                if (_DataArray[i] > _DataArray[_Index])
                {
                    break;
                }
                _lowest = Math.Min(_lowest, _DataArray[i]);
            }
            return _DataArray[_Index] - _lowest;
        }

        /// <summary>
        /// Point index of the peak at rank _Sequence (0 = highest). A rank past the list gives the
        /// lowest peak; an empty or missing list gives 0.
        /// </summary>
        public static Int32 Get_Peak_Item1(List<Tuple<Int32, Double>> _PeakList, Int32 _Sequence)
        {
            if (_PeakList == null || _PeakList.Count == 0)
            {
                return 0;
            }
            return _PeakList[Math.Max(0, Math.Min(_Sequence, _PeakList.Count - 1))].Item1;
        }

        /// <summary>
        /// Point index of the nearest peak left (_Left true) or right of _CurrentIndex; with no
        /// peak on that side the marker stays at _CurrentIndex.
        /// </summary>
        public static Int32 Get_Peak_Item1(List<Tuple<Int32, Double>> _PeakList, Boolean _Left, Int32 _CurrentIndex)
        {
            int _next = _CurrentIndex;
            if (_PeakList != null)
            {
                foreach (Tuple<Int32, Double> _peak in _PeakList)
                {
                    if (_Left && _peak.Item1 < _CurrentIndex && (_next == _CurrentIndex || _peak.Item1 > _next))
                    {
                        _next = _peak.Item1;
                    }
                    else if (!_Left && _peak.Item1 > _CurrentIndex && (_next == _CurrentIndex || _peak.Item1 < _next))
                    {
                        _next = _peak.Item1;
                    }
                }
            }
            return _next;
        }
        #endregion
    }
}
