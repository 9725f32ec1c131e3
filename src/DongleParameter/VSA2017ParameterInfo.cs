/*
 * Holds a VSA2017 parameter set as public mutable fields with no logic of its own. A new instance
 * has every field zero or false except four with their own initial values: the two automatic RBW
 * flags, SamplesDividedBySymbol and SymbolRate.
 */
using System;

namespace DongleParameter
{
    public class VSA2017ParameterInfo
    {
        public UInt64 ptlFrequency = 0;
        public UInt64 ptlStepFrequency = 0;
        public UInt16 ptlPoints = 0;
        public UInt16 ptlMode = 0;
        public UInt32 ptlMainPeriod = 0;
        public UInt16 ptlADCTrgoPrescaler = 0;
        public UInt16 ptlADCTrgoPeriod = 0;
        public UInt16 ptlSampleBufferSize = 0;
        public UInt16 ptlTxPoints = 0;
        public byte ptlCICLoopCount = 0;
        public byte ptlCICDelayCount = 0;
        public byte ptlCICShiftCount = 0;
        public byte ptlRBWTableIndex = 0;
        public byte ptlVBWTableIndex = 0;
        public byte ptlAttn = 0;
        public bool ptlSetAmplitudePin = false;
        public byte ptlVGCPara = 0;
        public UInt32 ptlDDSVariable = 0;
        public UInt32 ptlDDSIncrement = 0;
        public UInt16 ptlDDSNumber = 0;
        public byte ptlMax2112XTALDividerRegister = 0;
        public byte ptlMax2112LowpassFilterRegister = 0;
        public byte ptlMax2112ControlRegister = 0;
        public UInt16 ptlPllDelayPeriod = 0;
        public UInt16 ptlSampleIndex = 0;
        public UInt16 DetectorType = 0;
        public bool TriggerIsOn = false;
        /// <summary>
        /// Both automatic RBW flags start true, so an untouched instance has both automatic options
        /// set.
        /// </summary>
        public bool AutoRBWOfPLL = true;
        public bool AutoRBWOfFFT = true;
        public bool AutoVBW = false;
        public Int32 RBWIndexOfPLL = 0;
        public double RBWWindowParameterOfFFT = 0;
        public Int32 VBWIndex = 0;
        public double RBW = 0;
        public UInt32 VBW = 0;
        public UInt64 LoFrequency = 0;
        /// <summary>
        /// Frequencies here are UInt64, unlike the UInt32 StartFrequency of the DORMEVAN2012 set.
        /// </summary>
        public UInt64 StartFrequency = 0;
        public UInt64 CenterFrequency = 0;
        public UInt64 SpanFrequency = 0;
        public bool CenterFrequencyIsKey = false;
        public bool SetSpanWithCenterFrequency = false;
        public bool ReverseFrequencyOfFFT = false;
        public double Amplitude = 0;
        public Int32 AmplitudeUnitIndex = 0;
        public double AntennaFactor = 0;
        public double AdditionalValueForUnit = 0;
        public double ReferenceValue = 0;
        public Int32 DongleWorkingMode = 0;
        public byte DemodulationMode = 0;
        public byte CurrentChartIndexOfDemodulation = 0;
        /// <summary>
        /// SamplesDividedBySymbol and SymbolRate start at 2 and 10000, so a fresh instance holds
        /// zero in neither.
        /// </summary>
        public double SamplesDividedBySymbol = 2;
        public UInt64 SymbolRate = 10000;
        public UInt32 FramePeriod = 0;
        public bool AutoPhaseShift = false;
        public double ShiftPhase = 0;
        public Int32 SymbolDisplayNumberOfDigitalDemodulation = 0;
        /// <summary>
        /// Like ScanMode below, this shares a name with a DORMEVAN2012 field; Set_Default_Value
        /// changes only that set, so both stay 0 here after it runs.
        /// </summary>
        public Int32 DensityEscapeFactorCoefficientIndex = 0;
        public Int32 FrequencyOffset = 0;
        public double AmplitudeOffset = 0;
        public bool ExternalIQ = false;
        public byte ScanMode = 0;

        /// <summary>
        /// Empty constructor; every value comes from the field initializers.
        /// </summary>
        public VSA2017ParameterInfo()
        {
        }
    }
}
