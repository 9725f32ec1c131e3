/*
 * Holds one reference line's enable flag, source series index and value array; the sized
 * constructor fills every entry with double.MinValue, while the parameterless one leaves DataArray
 * null.
 */
using System;
namespace SpectrumAnalyzer.ReferenceLine
{
    public class ReferenceLineInfo
    {
        public bool Enable;
        public int SourceSeriesIndex;
        public double[] DataArray;
        public ReferenceLineInfo()
        {
            Enable = false;
            SourceSeriesIndex = 0;
        }
        public ReferenceLineInfo(UInt32 _DataArrayLength)
        {
            Enable = false;
            SourceSeriesIndex = 0;
            DataArray = new double[_DataArrayLength];
            for(int i = DataArray.GetLowerBound(0); i < DataArray.Length; i++)
            {
                DataArray[i] = double.MinValue;
            }
        }
    }
}
