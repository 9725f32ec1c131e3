/*
 * Builds command frames for the VSA2017 dongle into an array the caller owns and returns the
 * frame's total length. A frame is DLE, command ID, a 16-bit little-endian sub-ID and a 16-bit
 * little-endian payload length, then the payload from index 6, four 0xAA bytes, DLE and ETX. For
 * ConfigDongle the sub-ID is a bit mask: each set SubIDMask bit appends that group's fields from
 * the dongle parameters in a fixed order, and the length is filled in after all groups are
 * written. For SendCalibrationTable only the framing is written, around a payload area of fixed
 * size. The static sizes are computed once from DongleParameter.VSA2017 constants.
 */
using System;
namespace Protocol
{
    internal class VSA2017VirtualCOM
    {
        public enum RegularByte
        {
            ETX = 3,
            DLE = 0x10
        }
        /// <summary>
        /// Only ConfigDongle and SendCalibrationTable have a builder in Make_Command_Packet. Any
        /// other value writes nothing, and the call returns 12.
        /// </summary>
        public enum CommandID
        {
            Null = 0,
            ConfigDongle = 0x10,
            SendHoppingTable = 0x11,
            SendFirTable = 0x12,
            SetSerialNumber = 0x13,
            SendCalibrationTable = 0x14,
            QueryConfig = 0x15,
            QueryHoppingTable = 0x16,
            QueryFirTable = 0x17,
            QueryCalibrationTable = 0x18,
            Preset = 0x1A
        }
        public enum ErrorType
        {
            Everything_OK = 0,
            Format_Error = 1,
            ID_Error = 2,
            Data_Length_Error = 3,
            CRC32_Error = 4,
            Mode_Error = 5,
            Start_Frequency_Error = 6,
            Step_Frequency_Error = 7,
            Points_Error = 8,
            Main_Timer_Error = 9,
            PLL_Delay_Timer_Error = 10,
            ADC_Trgo_Timer_Error = 11,
            Attn_Error = 12,
            VGC_Parameter_Error = 13,
            Sample_Amount_Error = 14,
            DDS_Variable_Error = 15,
            DDS_Increment_Error = 16,
            DDS_Number_Error = 17,
            CIC_Loop_Count_Error = 18,
            CIC_Delay_Count_Error = 19,
            CIC_Shift_Count_Error = 20,
            RBW_Index_Error = 21,
            VBW_Index_Error = 22,
            Tx_Data_Count_Error = 23,
            Sample_Index_Error = 24,
            Max2112_Lowpass_Filter_Register_Error = 25,
            Max2112_Control_Register_Error = 26,
            Hopping_Frequency_Error = 27,
            Hopping_Length_Error = 28,
            Fir_Filter_Table_Row_Count_Error = 29,
            Fir_Filter_Table_Column_Count_Error = 30,
            Calibration_File_Length_Error = 31,
            Calibration_Data_Error = 32,
            Serial_Number_Error = 33,
            Flash_Writing_Error = 34
        }
        /// <summary>
        /// These are the bits of the ConfigDongle sub-ID. Payload groups are appended in rising bit
        /// order, from StartFrequency (8 bytes) up to SampleIndex (2 bytes). FlashBitMask adds no
        /// payload and only travels in the sub-ID bytes. With every payload bit set, the payload is
        /// 8 + 10 + 18 + 1 + 2 + 4 + 4 + 2 + 1 + 1 + 1 + 2 + 2 = 56 bytes, giving a 68-byte frame.
        /// </summary>
        public enum SubIDMask
        {
            StartFrequencyBitMask = 0x0001,
            SpanFrequencyBitMask = 0x0002,
            RBWBitMask = 0x0004,
            VBWBitMask = 0x0008,
            AmplitudeBitMask = 0x0010,
            DDSVariableBitMask = 0x0020,
            DDSIncrementBitMask = 0x0040,
            DDSNumberBitMask = 0x0080,
            Max2112XTALDividerRegisterBitMask = 0x0100,
            Max2112LowpassFilterRegisterBitMask = 0x0200,
            Max2112ControlRegisterBitMask = 0x0400,
            PLLDelayTimeBitMask = 0x0800,
            SampleIndexBitMask = 0x1000,
            FlashBitMask = 0x8000
        }
        /// <summary>
        /// This is computed once when the type initializes. If the value exceeds 65535,
        /// Convert.ToUInt16 throws OverflowException, which surfaces as a
        /// TypeInitializationException the first time the class is used.
        /// </summary>
        public static readonly UInt16 SingleRxBufferMaxSize = Convert.ToUInt16((DongleParameter.VSA2017.TxPointsMaxValue * 4) + 16);
        public static readonly int RxBufferTotal = 256;
        /// <summary>
        /// This is the largest of three sizes, each a payload plus the 12 framing bytes: FIR table
        /// cells × 4, hopping entries × 8, and calibration cells plus parameters × 2. The last one
        /// is exactly the frame the SendCalibrationTable branch builds.
        /// </summary>
        public static readonly UInt16 txBufferMaxSize = Convert.ToUInt16(Math.Max((DongleParameter.VSA2017.FirFilterTableRowCount * DongleParameter.VSA2017.FirFilterTableColumnCount * 4) + 12, Math.Max((DongleParameter.VSA2017.HoppingAmount * 8) + 12, ((DongleParameter.VSA2017.CalibrationTableColumnCount * DongleParameter.VSA2017.CalibrationTableRowCount) + DongleParameter.VSA2017.CalibrationParameterSize) * 2 + 12)));
        /// <summary>
        /// Writes the frame into _txBuffer from index 0 and returns its total length. The array is
        /// indexed directly, so it must already be long enough for the chosen fields, or
        /// IndexOutOfRangeException is thrown. Example: _SubID 0x0009 (StartFrequency and VBW) puts
        /// 9 payload bytes at 6–14 and the trailer at 15–20, and returns 21.
        /// </summary>
        public static UInt16 Make_Command_Packet(DongleParameter.DORMEVANDongleInfo _DORMEVANDongle, byte _ID, UInt16 _SubID, ref byte[] _txBuffer)
        {
            UInt16 SubDataLength = 0;
            if (_ID == Convert.ToByte(CommandID.ConfigDongle))
            {
                _txBuffer[0] = Convert.ToByte(RegularByte.DLE);
                _txBuffer[1] = _ID;
                // Here the sub-ID takes two bytes, low byte first, and is sent back unchanged,
                // including FlashBitMask.
                _txBuffer[2] = Convert.ToByte(_SubID & 0xFF);
                _txBuffer[3] = Convert.ToByte((_SubID >> 8) & 0xFF);
                // Fields start after the 6 header bytes. SubIDLocation is the write cursor, and
                // after the trailer it equals the frame length.
                int SubIDLocation = 6;

                // SubSubID Setting
                bool FrequencyCorrection = false;
                // The flag is set before any field is written, and only when ptlFrequency is
                // exactly 1000000. It later controls both the 100000 reduction and the RBW
                // override.
                if(_DORMEVANDongle.VSA2017Para.ptlFrequency == 1000000)
                {
                    FrequencyCorrection = true;
                }

                if ((_SubID & Convert.ToUInt16(SubIDMask.StartFrequencyBitMask)) != 0)
                {
                    if(FrequencyCorrection == true)
                    {
                        // The reduced value is written back into _DORMEVANDongle.VSA2017Para, and
                        // the RBW group below reads that field. So whether StartFrequency is also
                        // set changes the ADC trigger period computed there.
                        _DORMEVANDongle.VSA2017Para.ptlFrequency = _DORMEVANDongle.VSA2017Para.ptlFrequency - 100000;
                    }
                    UInt64 StartFrequency = _DORMEVANDongle.VSA2017Para.ptlFrequency;
                    // ptlFrequency converts implicitly to UInt64, and a negative offset is applied
                    // by subtracting its magnitude, since a UInt64 cannot add a negative value.
                    // Example: ptlFrequency 2000000, offset −500 and LoFrequency 0 send 1999500.
                    if (_DORMEVANDongle.VSA2017Para.FrequencyOffset < 0)
                    {
                        StartFrequency -= Convert.ToUInt64(-_DORMEVANDongle.VSA2017Para.FrequencyOffset);
                    }
                    else
                    {
                        StartFrequency += Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.FrequencyOffset);
                    }
                    StartFrequency += _DORMEVANDongle.VSA2017Para.LoFrequency;
                    // The value is split by shifts, low byte first, so the byte order does not
                    // depend on the host.
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 16) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 24) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 32) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 40) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 48) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((StartFrequency >> 56) & 0xFF);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.SpanFrequencyBitMask)) != 0)
                {
                    // The span group is 8 bytes of ptlStepFrequency followed by the low 16 bits of
                    // ptlPoints, 10 bytes in all.
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 0)&0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 16) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 24) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 32) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 40) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 48) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlStepFrequency >> 56) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlPoints >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlPoints >> 8) & 0xFF);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.RBWBitMask)) != 0)
                {
                    if(FrequencyCorrection == true)
                    {
                        // With the flag set, the main period is forced to a fixed value and the
                        // ADC trigger period is recomputed using integer division. After the
                        // StartFrequency reduction to 900000 it is 121500000 / 1800000 = 67;
                        // without that reduction it is 121500000 / 2000000 = 60.
                        _DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(1457271);
                        _DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(121500000 / (_DORMEVANDongle.VSA2017Para.ptlFrequency * 2));
                    }
                    // The RBW group is 18 bytes. It holds mode, main period (4 bytes), then ADC
                    // trigger prescaler, ADC trigger period, sample buffer size and Tx points as
                    // 2-byte values. After those come one byte each for the CIC loop, delay and
                    // shift counts and the RBW table index.
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMode >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMode >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMainPeriod >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMainPeriod >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMainPeriod >> 16) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlMainPeriod >> 24) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlADCTrgoPrescaler >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlADCTrgoPrescaler >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlTxPoints >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlTxPoints >> 8) & 0xFF);
                    SubDataLength++;
                    // For values outside 0–255, Convert.ToByte throws OverflowException instead of
                    // truncating, so these single-byte fields must already fit.
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlCICLoopCount);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlCICDelayCount);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlCICShiftCount);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.VBWBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlVBWTableIndex);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.AmplitudeBitMask)) != 0)
                {
                    // ptlAttn fills the low bits, and ptlSetAmplitudePin is converted to a byte
                    // and shifted into bit 7. Attenuation 5 with a pin value of 1 sends 0x85. An
                    // attenuation of 128 or more would share bit 7 with the pin.
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlAttn | ( Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlSetAmplitudePin) << 7)));
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlVGCPara);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.DDSVariableBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSVariable >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSVariable >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSVariable >> 16) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSVariable >> 24) & 0xFF);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.DDSIncrementBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSIncrement >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSIncrement >> 8) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSIncrement >> 16) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSIncrement >> 24) & 0xFF);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.DDSNumberBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSNumber >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlDDSNumber >> 8) & 0xFF);
                    SubDataLength++;
                }

                if ((_SubID & Convert.ToUInt16(SubIDMask.Max2112XTALDividerRegisterBitMask)) != 0)
                {
                    // This is assigned without conversion, so the field is already a byte.
                    _txBuffer[SubIDLocation++] = _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister;
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.Max2112LowpassFilterRegisterBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.Max2112ControlRegisterBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte(_DORMEVANDongle.VSA2017Para.ptlMax2112ControlRegister);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.PLLDelayTimeBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlPllDelayPeriod >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlPllDelayPeriod >> 8) & 0xFF);
                    SubDataLength++;
                }
                if ((_SubID & Convert.ToUInt16(SubIDMask.SampleIndexBitMask)) != 0)
                {
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlSampleIndex >> 0) & 0xFF);
                    SubDataLength++;
                    _txBuffer[SubIDLocation++] = Convert.ToByte((_DORMEVANDongle.VSA2017Para.ptlSampleIndex >> 8) & 0xFF);
                    SubDataLength++;
                }

                // The length is known only after every selected group has moved the cursor, so it
                // is patched into indexes 4 and 5 last.
                _txBuffer[4] = Convert.ToByte((SubDataLength >> 0) & 0xFF);
                _txBuffer[5] = Convert.ToByte((SubDataLength >> 8) & 0xFF);
                // The trailer is four 0xAA bytes, then DLE and ETX, placed right after the last
                // field.
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = Convert.ToByte(RegularByte.DLE);
                _txBuffer[SubIDLocation++] = Convert.ToByte(RegularByte.ETX);
            }
            else if (_ID == Convert.ToByte(CommandID.SendCalibrationTable))
            {
                // The payload size is twice the sum of calibration table cells and parameter
                // entries. Only the header and trailer are written here. Indexes 6 to 5 +
                // SubDataLength keep whatever _txBuffer already holds, so the table bytes have to
                // be placed there separately.
                SubDataLength = Convert.ToUInt16((DongleParameter.VSA2017.CalibrationTableColumnCount * DongleParameter.VSA2017.CalibrationTableRowCount + DongleParameter.VSA2017.CalibrationParameterSize) * 2);
                _txBuffer[0] = Convert.ToByte(RegularByte.DLE);
                _txBuffer[1] = _ID;
                _txBuffer[2] = Convert.ToByte(_SubID & 0xFF);
                _txBuffer[3] = Convert.ToByte((_SubID >> 8) & 0xFF);
                _txBuffer[4] = Convert.ToByte((SubDataLength >> 0) & 0xFF);
                _txBuffer[5] = Convert.ToByte((SubDataLength >> 8) & 0xFF);
                // The trailer goes after the payload area, at 6 + SubDataLength.
                int SubIDLocation = 6 + SubDataLength;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = 0xAA;
                _txBuffer[SubIDLocation++] = Convert.ToByte(RegularByte.DLE);
                _txBuffer[SubIDLocation++] = Convert.ToByte(RegularByte.ETX);
            }
            // The 12 is 6 header bytes plus 6 trailer bytes. For an ID with no branch, nothing is
            // written and 12 is still returned.
            return Convert.ToUInt16(SubDataLength + 12);
        }
    }
}
