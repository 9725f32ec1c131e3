/*
 * Builds outgoing DORMEVAN2012 frames into a byte list the caller passes in, and rebuilds incoming
 * frames one byte at a time. Make_Command_Packet picks a builder by command ID. Each builder first
 * lays down the empty frame through Make_Minimum_Packet, then patches the length at indexes 3 and
 * 4 and inserts any payload at index 5, which pushes the trailer back. Calibration uploads and the
 * readback check share one flat calibration image, and both sides work out their offsets from the
 * sub-ID. Capture_Receive_Packet keeps its parsing state only in the list it is handed, so the
 * same list must be passed for every byte of a frame.
 */
using System;
using System.Collections.Generic;
namespace Protocol
{
    /// <summary>
    /// Builds DORMEVAN2012 command packets and reassembles received ones. Every frame is DLE, ID, SubID,
    /// a 16-bit little-endian payload length, the payload, then 0xAA, 0xAA, DLE, ETX.
    /// </summary>
    internal class DORMEVAN2012Adapter
    {
        public static readonly string[] CommandString = { "UpdateDongle", "StopDongle", "GetSerialNumber" , "SendCalibrationData"};
        /// <summary>
        /// Indexes of the run and stop processes in CommandString.
        /// </summary>
        public enum Command
        {
            StartProcess = 0,
            StopProcess = 1
        }
        public enum RegularByte{
            ETX = 3,
            DLE = 0x10
        }
        /// <summary>
        /// Make_Command_Packet builds Run, Stop, ReceiveCalibrationData and SendCalibrationData
        /// frames. Capture_Receive_Packet accepts only Ack, Nack, Data and CalibrationData as the
        /// second byte of an incoming frame.
        /// </summary>
        public enum CommandID{
            Run = 0x01,
            Stop = 0x02,
            Ack = 0x04,
            Nack = 0x05,
            Data = 0x06,
            ReceiveCalibrationData = 0x07,
            SendCalibrationData = 0x08,
            CalibrationData = 0x09
        }
        /// <summary>
        /// This is the sub-ID at index 2 of a received frame. Compare_Calibration_Data treats
        /// values 0 to 6 as amplitude table numbers, each a 272-byte block of the calibration
        /// image.
        /// </summary>
        public enum ReceiveCalibrationDataCommandSubID
        {
            AmplitudeCalibrationTable0 = 0x00,
            AmplitudeCalibrationTable1 = 0x01,
            AmplitudeCalibrationTable2 = 0x02,
            AmplitudeCalibrationTable3 = 0x03,
            AmplitudeCalibrationTable4 = 0x04,
            AmplitudeCalibrationTable5 = 0x05,
            AmplitudeCalibrationTable6 = 0x06,
            LinearityCalibrationTable = 0x07,
            SerialNumber = 0x08,
            FrequencyOffset = 0x09
        }
        /// <summary>
        /// Each received amplitude table is uploaded as seven consecutive sub-IDs. The six ending
        /// in 0 to 5 carry 40 bytes and the one ending in 6 carries 32, so each table is 6 × 40 +
        /// 32 = 272 bytes. The numbering has no gaps, so a sub-ID's value is also the count of
        /// earlier blocks that Make_Calibration_Data_Packet sums to find its offset.
        /// </summary>
        public enum SendCalibrationDataCommandSubID
        {
            AmplitudeCalibrationTable00 = 0x00,
            AmplitudeCalibrationTable01 = 0x01,
            AmplitudeCalibrationTable02 = 0x02,
            AmplitudeCalibrationTable03 = 0x03,
            AmplitudeCalibrationTable04 = 0x04,
            AmplitudeCalibrationTable05 = 0x05,
            AmplitudeCalibrationTable06 = 0x06,
            AmplitudeCalibrationTable10 = 0x07,
            AmplitudeCalibrationTable11 = 0x08,
            AmplitudeCalibrationTable12 = 0x09,
            AmplitudeCalibrationTable13 = 0x0A,
            AmplitudeCalibrationTable14 = 0x0B,
            AmplitudeCalibrationTable15 = 0x0C,
            AmplitudeCalibrationTable16 = 0x0D,
            AmplitudeCalibrationTable20 = 0x0E,
            AmplitudeCalibrationTable21 = 0x0F,
            AmplitudeCalibrationTable22 = 0x10,
            AmplitudeCalibrationTable23 = 0x11,
            AmplitudeCalibrationTable24 = 0x12,
            AmplitudeCalibrationTable25 = 0x13,
            AmplitudeCalibrationTable26 = 0x14,
            AmplitudeCalibrationTable30 = 0x15,
            AmplitudeCalibrationTable31 = 0x16,
            AmplitudeCalibrationTable32 = 0x17,
            AmplitudeCalibrationTable33 = 0x18,
            AmplitudeCalibrationTable34 = 0x19,
            AmplitudeCalibrationTable35 = 0x1A,
            AmplitudeCalibrationTable36 = 0x1B,
            AmplitudeCalibrationTable40 = 0x1C,
            AmplitudeCalibrationTable41 = 0x1D,
            AmplitudeCalibrationTable42 = 0x1E,
            AmplitudeCalibrationTable43 = 0x1F,
            AmplitudeCalibrationTable44 = 0x20,
            AmplitudeCalibrationTable45 = 0x21,
            AmplitudeCalibrationTable46 = 0x22,
            AmplitudeCalibrationTable50 = 0x23,
            AmplitudeCalibrationTable51 = 0x24,
            AmplitudeCalibrationTable52 = 0x25,
            AmplitudeCalibrationTable53 = 0x26,
            AmplitudeCalibrationTable54 = 0x27,
            AmplitudeCalibrationTable55 = 0x28,
            AmplitudeCalibrationTable56 = 0x29,
            AmplitudeCalibrationTable60 = 0x2A,
            AmplitudeCalibrationTable61 = 0x2B,
            AmplitudeCalibrationTable62 = 0x2C,
            AmplitudeCalibrationTable63 = 0x2D,
            AmplitudeCalibrationTable64 = 0x2E,
            AmplitudeCalibrationTable65 = 0x2F,
            AmplitudeCalibrationTable66 = 0x30,
            LinearityCalibrationTable0 = 0x31,
            LinearityCalibrationTable1 = 0x32,
            LinearityCalibrationTable2 = 0x33,
            LinearityCalibrationTable3 = 0x34,
            SerialNumber = 0x35,
            FrequencyOffset = 0x36,
            SaveFile = 0x37
        }
        public const int ResendCount = 3;
        /// <summary>
        /// This is the frame size with an empty payload: five header bytes plus four trailer bytes.
        /// Capture_Receive_Packet starts its end-of-frame checks at this count.
        /// </summary>
        public const int PacketMinLength = 9;
        public const int CommandInterval = 500;
        public const int MaxPacketLength = 61;

        /// <summary>
        /// The list is cleared first, so anything already in it is lost, and the length is left at
        /// zero. Builders that carry a payload overwrite indexes 3 and 4 and insert their data at
        /// index 5.
        /// </summary>
        static private void Make_Minimum_Packet(List<byte> _Buffer, CommandID _ID, byte _SubID)
        {
            _Buffer.Clear();
            _Buffer.Add(Convert.ToByte(RegularByte.DLE));
            _Buffer.Add(Convert.ToByte(_ID));
            _Buffer.Add(_SubID);
            _Buffer.Add(0x00); // Length(Low). Since it's relative to SendCalibrationData command, we'll make it later.
            _Buffer.Add(0x00); // Length(High). Since it's relative to SendCalibrationData command, we'll make it later.
            _Buffer.Add(0xAA);
            _Buffer.Add(0xAA);
            _Buffer.Add(Convert.ToByte(RegularByte.DLE));
            _Buffer.Add(Convert.ToByte(RegularByte.ETX));
        }

        /// <summary>
        /// The result is a 24-byte frame: 9 framing bytes plus a 15-byte payload. The payload order
        /// is TG level (float), resolution bandwidth (UInt32), attenuator, frequency direction,
        /// sample count (UInt16), amplitude correction, phase noise mode, then a zero byte.
        /// </summary>
        static private void Make_Run_Command_Packet(List<byte> _Buffer, DongleParameter.DORMEVANDongleInfo _DORMEVANDongle)
        {
            double TG_Level = 0;
            UInt32 Resolution_BW = 0;
            byte Attenuator = 0;
            UInt16 Sample_Count = 0;
            byte Frequency_Direction = 0;
            byte Amplitude_Correction = 0;
            byte Phase_Noise_Mode = 0;
            // The locals are passed by ref to DORMEVAN2012.Get_Run_Command_Parameter, which can
            // overwrite their zero starting values.
            DORMEVAN2012.Get_Run_Command_Parameter(_DORMEVANDongle, ref TG_Level, ref Resolution_BW, ref Attenuator, ref Sample_Count, ref Frequency_Direction, ref Amplitude_Correction, ref Phase_Noise_Mode);
            Make_Minimum_Packet(_Buffer, CommandID.Run, 0x00);
            // 4 + 4 + 1 + 1 + 2 + 1 + 1 + 1 = 15, matching the bytes written below. If the layout
            // changes, this count must change with it, or Data overruns or is left with unused
            // zeros.
            const UInt16 RunPacketLength = 15;
            byte[] TwoBytes = BitConverter.GetBytes(RunPacketLength);
            _Buffer[3] = TwoBytes[0];
            _Buffer[4] = TwoBytes[1];
            byte[] Data = new byte[RunPacketLength];
            int Counter = 0;
            // TG_Level
            byte[] FourBytes = BitConverter.GetBytes(Convert.ToSingle(TG_Level));
            // TG_Level was narrowed from double to float just above, so four bytes go out and any
            // precision beyond a float is dropped.
            for (int i = FourBytes.GetLowerBound(0); i < FourBytes.Length; i++)
            {
                Data[Counter++] = FourBytes[i];
            }
            // Resolution_BW
            FourBytes = BitConverter.GetBytes(Resolution_BW);
            for (int i = FourBytes.GetLowerBound(0); i < FourBytes.Length; i++)
            {
                Data[Counter++] = FourBytes[i];
            }
            // Attenuator
            Data[Counter++] = Attenuator;
            // Frequency_Direction
            Data[Counter++] = Frequency_Direction;
            // Sample_Count
            TwoBytes = BitConverter.GetBytes(Sample_Count);
            for (int i = TwoBytes.GetLowerBound(0); i < TwoBytes.Length; i++)
            {
                Data[Counter++] = TwoBytes[i];
            }
            // Amplitude_Correction
            Data[Counter++] = Amplitude_Correction;
            // Phase_Noise_Mode
            Data[Counter++] = Phase_Noise_Mode;
            // Attenuator2
            Data[Counter++] = 0x00;
            // Inserting at i + 5 puts the payload, in order, between the length bytes and the
            // trailer; afterwards the trailer sits at indexes 20 to 23.
            for (int i = 0; i < RunPacketLength; i++)
            {
                _Buffer.Insert(i + 5, Data[i]);
            }
        }
        /// <summary>
        /// Copies one sub-ID's slice out of the flat image _CalibrationData. By offset, the image
        /// holds the frequency offset at 0–3, the serial number at 4–13, seven 272-byte amplitude
        /// tables at 14–1917 and four 40-byte linearity tables at 1918–2077. The image must hold at
        /// least start + length bytes, or the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        static private void Make_Calibration_Data_Packet(List<byte> _Buffer, SendCalibrationDataCommandSubID _SubID, List<byte> _CalibrationData)
        {
            Make_Minimum_Packet(_Buffer, CommandID.SendCalibrationData, Convert.ToByte(_SubID));
            UInt16 DataLength = 0x00;
            int CalibrationDataStartAdress = 0;
            // Serial number calibration data is 14 bytes and first 4 bytes are zero(Reserved)
            if (_SubID == SendCalibrationDataCommandSubID.SerialNumber)
            {
                DataLength = 0x0A;
                CalibrationDataStartAdress = 4;
            }
            // Frequency offset calibration data is 8 bytes and there is no zero bytes(Reserved)
            else if (_SubID == SendCalibrationDataCommandSubID.FrequencyOffset)
            {
                DataLength = 0x04;
                CalibrationDataStartAdress = 0;
            }
            // Save File reserved for future. 
            else if (_SubID == SendCalibrationDataCommandSubID.SaveFile)
            {
                // With zero length the frame stays at the 9-byte minimum and _CalibrationData is
                // never read.
                DataLength = 0x00;
                CalibrationDataStartAdress = 0;
            }
            else
            {
                if (_SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable06 || 
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable16 ||
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable26 ||
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable36 ||
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable46 ||
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable56 ||
                    _SubID == SendCalibrationDataCommandSubID.AmplitudeCalibrationTable66)
                {
                    DataLength = 0x20;
                }
                else
                {
                    DataLength = 0x28;
                }
                // Calibration data is 14 bytes and first 14 bytes are zero(Reserved)
                CalibrationDataStartAdress = 14;
                // The loop adds the size of every earlier sub-ID to the 14-byte start. For
                // AmplitudeCalibrationTable10 (0x07), j runs 0 to 6, giving six 40-byte blocks
                // plus one 32-byte block, so the slice starts at 14 + 272 = 286. For
                // LinearityCalibrationTable0 (0x31), the 42 full and 7 short blocks give 14 + 1680
                // + 224 = 1918. Linearity sub-IDs take the 40-byte length above.
                for (int j = 0; j < Convert.ToByte(_SubID); j++)
                {
                    UInt16 Length = 0x28;
                    if (j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable06) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable16) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable26) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable36) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable46) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable56) ||
                        j == Convert.ToByte(SendCalibrationDataCommandSubID.AmplitudeCalibrationTable66))
                    {
                        Length = 0x20;
                    }
                    CalibrationDataStartAdress += Length;
                }
            }
            byte[] TwoBytes = BitConverter.GetBytes(DataLength);
            _Buffer[3] = TwoBytes[0];
            _Buffer[4] = TwoBytes[1];
            for (int i = 0; i < DataLength; i++)
            {
                _Buffer.Insert(i + 5, _CalibrationData[i + CalibrationDataStartAdress]);
            }
        }
        /// <summary>
        /// Checks a received calibration frame against the uploaded image. The sub-ID at index 2
        /// picks the slice, and the payload is read from index 5. Frequency offset compares 4 bytes
        /// at image offset 0, serial number 10 bytes at 4, and linearity 160 bytes at 1918. Any
        /// other sub-ID n compares 272 bytes at 14 + n × 272; for n = 2 that is 558 to 829. Returns
        /// false at the first byte that differs; a list too short on either side throws.
        /// </summary>
        public static bool Compare_Calibration_Data(List<byte> _RxBuffer, List<byte> _CalibrationData)
        {
            if(_RxBuffer[0x02] == Convert.ToByte(ReceiveCalibrationDataCommandSubID.FrequencyOffset))
            {
                for(int i = 0; i < 4; i++)
                {
                    if(_RxBuffer[i+5] != _CalibrationData[i])
                    {
                        return false;
                    }
                }
            }
            else if (_RxBuffer[0x02] == Convert.ToByte(ReceiveCalibrationDataCommandSubID.SerialNumber))
            {
                for (int i = 0; i < 10; i++)
                {
                    if (_RxBuffer[i + 5] != _CalibrationData[i+4])
                    {
                        return false;
                    }
                }
            }
            else if (_RxBuffer[0x02] == Convert.ToByte(ReceiveCalibrationDataCommandSubID.LinearityCalibrationTable))
            {
                for (int i = 0; i < 160; i++)
                {
                    if (_RxBuffer[i + 5] != _CalibrationData[i+1918])
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 272; i++)
                {
                    if (_RxBuffer[i + 5] != _CalibrationData[i + 14 + (_RxBuffer[0x02]*272)])
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// _Parameters holds a DORMEVANDongleInfo for Run, or a sub-ID plus a List&lt;byte&gt; source
        /// for SendCalibrationData. Stop and ReceiveCalibrationData ignore it. Any other ID leaves
        /// _TxBuffer unchanged.
        /// </summary>
        public static void Make_Command_Packet(List<byte> _TxBuffer, CommandID _CommandID, object[] _Parameters)
        {
            if (_CommandID == CommandID.Run)
            {
                Make_Run_Command_Packet(_TxBuffer, (DongleParameter.DORMEVANDongleInfo)_Parameters[0]);
            }
            else if((_CommandID == CommandID.Stop) || (_CommandID == CommandID.ReceiveCalibrationData))
            {
                // Both give the plain 9-byte frame with sub-ID 0 and zero length.
                Make_Minimum_Packet(_TxBuffer, _CommandID, 0x00);
            }
            else if(_CommandID == CommandID.SendCalibrationData)
            {
                // Convert.ToByte accepts any IConvertible value from 0 to 255, such as a boxed int
                // or the enum itself, before the cast; larger values throw OverflowException.
                SendCalibrationDataCommandSubID SubID = (SendCalibrationDataCommandSubID)Convert.ToByte(_Parameters[0]);
                Make_Calibration_Data_Packet(_TxBuffer, SubID, (List<byte>)(_Parameters[1]));
            }
        }

        /// <summary>
        /// Feeds one received byte into _Buffer and returns true only once _Buffer holds a whole
        /// frame ending in ETX. Bytes before the first DLE are dropped. On true the frame is left
        /// in _Buffer and not reset here. Later bytes would only make it longer, so it has to be
        /// emptied before the next frame starts.
        /// </summary>
        public static bool Capture_Receive_Packet(List<byte> _Buffer, Byte _InByte)
        {
            if(_Buffer.Count == 0)
            {
                if(_InByte == Convert.ToByte(RegularByte.DLE))
                {
                    _Buffer.Add(_InByte);
                }
            }
            else
            {
                _Buffer.Add(_InByte);
                // The second byte must be one of the four reply IDs, or the partial frame is
                // dropped. The check at the end still lets that byte start a new frame if it is a
                // DLE.
                if((_Buffer.Count == 2) && 
                   (_Buffer[_Buffer.Count - 1] != Convert.ToByte(CommandID.Ack)) &&
                   (_Buffer[_Buffer.Count - 1] != Convert.ToByte(CommandID.Nack)) &&
                   (_Buffer[_Buffer.Count - 1] != Convert.ToByte(CommandID.Data)) &&
                   (_Buffer[_Buffer.Count - 1] != Convert.ToByte(CommandID.CalibrationData)))
                {
                    _Buffer.Clear();
                }
                if(_Buffer.Count == 5)
                {
                    // The payload length comes from indexes 3 (low) and 4 (high). The bytes 0x10,
                    // 0x01 give 272 and are kept; 0x11, 0x01 give 273 and are dropped. 272 is the
                    // largest block Compare_Calibration_Data reads.
                    int tmp = (_Buffer[_Buffer.Count - 1] * 256) + _Buffer[_Buffer.Count - 2];
                    if(tmp > 272)
                    {
                        _Buffer.Clear();
                    }
                }
                if (_Buffer.Count >= 9)
                {
                    // Since 0x10 can combine with Length or Data it can turn packet into weird state
                    if (_Buffer.Count == (((_Buffer[4] * 256) + _Buffer[3]) + 9 - 1))
                    {
                        // At count length + 8, the newest byte is where the trailer DLE belongs;
                        // the two 0xAA bytes before it are not checked.
                        if (_Buffer[_Buffer.Count - 1] != Convert.ToByte(RegularByte.DLE))
                        {
                            _Buffer.Clear();
                        }
                    }
                    else if (_Buffer.Count == (((_Buffer[4] * 256) + _Buffer[3]) + 9))
                    {
                        // One byte later, the frame is complete only if it ends in ETX; with a
                        // 4-byte payload that happens at count 13.
                        if (_Buffer[_Buffer.Count - 1] == Convert.ToByte(RegularByte.ETX))
                        {
                            return true;
                        }
                        else
                        {
                            _Buffer.Clear();
                        }
                    }
                }
                // A byte that caused a reset gets one more chance here: if it is a DLE, it becomes
                // the start of the next frame instead of being lost, so capture can pick up again
                // mid-stream.
                if(_Buffer.Count == 0)
                {
                    if (_InByte == Convert.ToByte(RegularByte.DLE))
                    {
                        _Buffer.Add(_InByte);
                    }
                }
            }

            return false;
        }
    }
}
