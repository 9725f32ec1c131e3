/*
 * Turns a dongle's stored sweep settings into the arguments of the native start command.
 * Get_Run_Command_Parameter scales the start frequency by ten and has Calculate_Frequency derive
 * the actual start, step and point count for the current band. It then trims the point count with
 * Get_Actual_Points and narrows each value to the integer width the native call takes. ErrorType
 * lists the result codes the native library reports.
 */
using System;

namespace Protocol
{
    class DORMEVAN2012
    {
        /// <summary>
        /// Members take consecutive values from zero, so their order must match the byte codes
        /// returned by the native library. Inserting or reordering a member shifts every code after
        /// it.
        /// </summary>
        public enum ErrorType
        {
            Everything_OK = 0,
            Port_Fail,
            CalibrationFile_Inexistence,
            CalibrationFile_Format_Error,
            Frequency_Error,
            Step_Error,
            RBW_Error,
            Points_Error,
            Amplitude_Error,
            SweepTime_Error,
            ExternalAttenuator_Error,
            Frequency_Over_Band_Error,
            Frequency_Over_Bar_Error,
            Mode_Error,
            Command_Format_Error,
            Frequency_850MHz_Rules_Error,
            Dongle_Detached_Error,
            Flash_Error,
            Calibration_Command_Format_Error,
            Calibration_Command_SubID_Error,
            Calibration_Command_DataLength_Error,
            System_Busy,
            Unknown_Error
        }
        /// <summary>
        /// Lowers the count by one only when it equals the second entry of ScanningPoints; any
        /// other value is returned unchanged.
        /// </summary>
        public static uint Get_Actual_Points(uint _Points)
        {
            uint Actual_Points = _Points;
            if (Actual_Points == DongleParameter.DORMEVAN2012.ScanningPoints[1])
            {
                Actual_Points--;
            }
            return Actual_Points;
        }
        public static void Get_Run_Command_Parameter(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle,
                                                     ref double _CenterFrequency,
                                                     ref UInt32 _Step,
                                                     ref byte _iRBW,
                                                     ref ushort _Points,
                                                     ref byte _Amplitude,
                                                     ref byte _iSweepTime,
                                                     ref byte _ExternalAttenuator)
        {
            // Multiplied by ten before calculation; the conversion throws if the stored value
            // cannot be held as an unsigned 64-bit number.
            UInt64 startFrequency = (System.Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.StartFrequency) * 10);
            UInt64 RBWFrequency = 0;
            UInt64 actualStartFrequency = 0;
            // These starting values are what Calculate_Frequency receives by reference; it may
            // overwrite any of them.
            UInt64 stopFrequency = UInt64.MaxValue;
            UInt64 step = System.Convert.ToUInt64(_DORMEVANDongle.DORMEVAN2012Para.Step);
            UInt32 points = _DORMEVANDongle.DORMEVAN2012Para.Points;

            DongleParameter.DORMEVAN2012.Calculate_Frequency(ref startFrequency,
                                                        ref RBWFrequency,
                                                        ref actualStartFrequency,
                                                        ref stopFrequency,
                                                        ref step,
                                                        ref points,
                                                        DongleParameter.DORMEVAN2012.FrequencyBand);
            // Trimming runs after Calculate_Frequency, so the comparison sees the point count that
            // calculation produced.
            points = Get_Actual_Points(points);
            // The derived start frequency is divided by one million for the native frequency
            // argument, e.g. 2400000000 becomes 2400.0.
            _CenterFrequency = ((double)(actualStartFrequency)) / 1000000;
            // Each narrowing Convert call throws OverflowException when the value does not fit,
            // such as points above 65535 or an amplitude above 255. That aborts the method before
            // any native call.
            _Step = System.Convert.ToUInt32(step);
            _iRBW = System.Convert.ToByte(DongleParameter.DORMEVAN2012.Return_RBW_Index(_DORMEVANDongle));
            _Points = System.Convert.ToUInt16(points);
            _Amplitude = System.Convert.ToByte(_DORMEVANDongle.DORMEVAN2012Para.Amplitude);
            _iSweepTime = System.Convert.ToByte(_DORMEVANDongle.DORMEVAN2012Para.SweepTime);
            _ExternalAttenuator = System.Convert.ToByte(_DORMEVANDongle.DORMEVAN2012Para.ExternalAttenuator);
        }
    }
}
