/*
 * Holds one DORMEVAN2012 parameter set as public fields that the DORMEVAN2012 class reads, fills
 * with defaults and checks.
 */
using System;

namespace DongleParameter
{
    public class DORMEVAN2012ParameterInfo
    {
        /// <summary>
        /// Stored unscaled; IsParameterValid multiplies it by 10 before comparing with the band
        /// tables.
        /// </summary>
        public UInt32 StartFrequency = 0;
        public UInt32 Step = 0;
        public UInt32 ResolutionBandWidth = 0;
        public UInt32 Points = 0;
        /// <summary>
        /// An index into the amplitude list, whose entries are 10 units apart, not a level itself.
        /// </summary>
        public Int32 Amplitude = 0;
        public UInt32 SweepTime = 0;
        public bool ExternalAttenuator = false;
        public Int32 AmplitudeUnitIndex = 0;
        public double AntennaFactor = 0;
        public Int32 DensityEscapeFactorCoefficientIndex = 0;
        public bool Run = false;
        public byte ScanMode = 0;

        public DORMEVAN2012ParameterInfo()
        {
        }

        /// <summary>
        /// Sets nine fields; DensityEscapeFactorCoefficientIndex, Run and ScanMode keep their
        /// initial values.
        /// </summary>
        public DORMEVAN2012ParameterInfo(UInt32 _StartFrequency, UInt32 _Step, UInt32 _ResolutionBandWidth, UInt32 _Points, Int32 _Amplitude, UInt32 _SweepTime, bool _ExternalAttenuator, Int32 _AmplitudeUnitIndex, double _AntennaFactor)
        {
            this.StartFrequency = _StartFrequency;
            this.Step = _Step;
            this.ResolutionBandWidth = _ResolutionBandWidth;
            this.Points = _Points;
            this.Amplitude = _Amplitude;
            this.SweepTime = _SweepTime;
            this.ExternalAttenuator = _ExternalAttenuator;
            this.AmplitudeUnitIndex = _AmplitudeUnitIndex;
            this.AntennaFactor = _AntennaFactor;
        }
    }
}
