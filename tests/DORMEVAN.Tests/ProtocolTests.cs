/*
 * Tests the adapter's frame building, its byte-by-byte receive parsing and its calibration file
 * handling through static calls, comparing whole frames byte for byte. Each whole frame built or
 * expected here is 0x10, a command ID byte, a sub ID byte, a little-endian 16-bit payload length,
 * the payload, then Trailer. One synthetic image from Calibration_Image feeds the slicing, reading
 * and readback checks, so its length and layout set what they expect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DongleParameter;
using Protocol;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The DORMEVAN2012 UART adapter ("Remote" panel): the frames the host sends, how it picks a
    /// received frame out of the byte stream, and the calibration file it uploads.
    /// </summary>
    public class ProtocolTests
    {
        /// <summary>
        /// Closing bytes of each frame; several asserts append them to expected sequences, so they
        /// must match what the adapter writes.
        /// </summary>
        private static readonly byte[] Trailer = { 0xAA, 0xAA, 0x10, 0x03 };

        private static List<byte> Calibration_Image()
        {
            // i * 7 cut to a byte repeats only every 256 bytes, so a slice taken from a wrong
            // offset (not off by a multiple of 256) gives different bytes and fails.
            List<byte> Image = Enumerable.Range(0, CalibrationFile.DORMEVAN2012.CalibrationDataLength).Select(i => (byte)(i * 7)).ToList();
            for (int i = 0; i < 10; i++)
            {
                // Bytes 4..13 get the ASCII serial text, the region the serial-number slice and
                // Get_Serial_Number_from_Calibration_Data read.
                Image[4 + i] = (byte)"CN21800001"[i];
            }
            return Image;
        }

        [Fact]
        public void Adapter_frames_for_run_stop_and_calibration_slices()
        {
            List<byte> Frame = new List<byte>();
            // The same list is reused for every frame; the count of 24 after this one shows the
            // builder replaces rather than appends.
            DORMEVAN2012Adapter.Make_Command_Packet(Frame, DORMEVAN2012Adapter.CommandID.Stop, null);
            Assert.Equal(new byte[] { 0x10, 0x02, 0x00, 0x00, 0x00, 0xAA, 0xAA, 0x10, 0x03 }, Frame);

            // Run: 15-byte payload built from Get_Run_Command_Parameter in wire order.
            DORMEVANDongleInfo Dongle = new DORMEVANDongleInfo();
            // Assigns static state shared beyond this test before the run parameters are derived.
            DongleParameter.DORMEVAN2012.FrequencyBand = new List<ulong>(DongleParameter.DORMEVAN2012.BandOf12GHz);
            Dongle.DORMEVAN2012Para = new DORMEVAN2012ParameterInfo(240000000, 100000, 0, 501, 3, 2, true, 0, 0);
            double Center = 0; uint Step = 0; byte RBW = 0, Amplitude = 0, SweepTime = 0, ExtAtt = 0; ushort Points = 0;
            // The expected fields come from this conversion, so the test checks their placement
            // and byte order, not the conversion's numbers.
            Protocol.DORMEVAN2012.Get_Run_Command_Parameter(Dongle, ref Center, ref Step, ref RBW, ref Points, ref Amplitude, ref SweepTime, ref ExtAtt);
            DORMEVAN2012Adapter.Make_Command_Packet(Frame, DORMEVAN2012Adapter.CommandID.Run, new object[] { Dongle });
            // 5 header bytes + 15 payload + 4 trailer = 24.
            Assert.Equal(24, Frame.Count);
            Assert.Equal(new byte[] { 0x10, 0x01, 0x00, 15, 0 }, Frame.Take(5));
            // Payload offsets: 5 float centre, 9 uint step, 13 RBW and amplitude, 15 ushort
            // points, 17 sweep time, external attenuation and a zero byte, trailer from 20.
            Assert.Equal((float)Center, BitConverter.ToSingle(Frame.ToArray(), 5));
            Assert.Equal(Step, BitConverter.ToUInt32(Frame.ToArray(), 9));
            Assert.Equal(new byte[] { RBW, Amplitude }, Frame.Skip(13).Take(2));
            Assert.Equal(Points, BitConverter.ToUInt16(Frame.ToArray(), 15));
            Assert.Equal(new byte[] { SweepTime, ExtAtt, 0 }, Frame.Skip(17).Take(3));
            Assert.Equal(Trailer, Frame.Skip(20));

            // Slices: serial number 10 bytes from 4, table 0-6 32 bytes, table 1-0 40 bytes from 14 + 272.
            List<byte> Image = Calibration_Image();
            // The serial-number sub ID gives payload length 10, taken from bytes 4..13.
            DORMEVAN2012Adapter.Make_Command_Packet(Frame, DORMEVAN2012Adapter.CommandID.SendCalibrationData, new object[] { DORMEVAN2012Adapter.SendCalibrationDataCommandSubID.SerialNumber, Image });
            Assert.Equal(new byte[] { 0x10, 0x08, 0x35, 10, 0 }.Concat(Image.Skip(4).Take(10)).Concat(Trailer), Frame);
            // Table sub IDs pick image slices: 0x06 starts at 14 + 6 * 40 = 254 with 32 bytes,
            // 0x07 at 14 + 272 = 286 with 40 bytes.
            DORMEVAN2012Adapter.Make_Command_Packet(Frame, DORMEVAN2012Adapter.CommandID.SendCalibrationData, new object[] { (byte)0x06, Image });
            Assert.Equal(new byte[] { 0x10, 0x08, 0x06, 32, 0 }.Concat(Image.Skip(14 + 6 * 40).Take(32)).Concat(Trailer), Frame);
            DORMEVAN2012Adapter.Make_Command_Packet(Frame, DORMEVAN2012Adapter.CommandID.SendCalibrationData, new object[] { (byte)0x07, Image });
            Assert.Equal(new byte[] { 0x10, 0x08, 0x07, 40, 0 }.Concat(Image.Skip(14 + 272).Take(40)).Concat(Trailer), Frame);
        }

        [Fact]
        public void Received_frames_are_picked_out_of_the_byte_stream()
        {
            byte[] Ack = { 0x10, 0x04, 0x00, 0x00, 0x00, 0xAA, 0xAA, 0x10, 0x03 };
            byte[] Data = new byte[] { 0x10, 0x06, 0x02, 244, 0 }.Concat(new byte[244]).Concat(Trailer).ToArray();
            byte[] Run = { 0x10, 0x01, 0x00, 0x00, 0x00, 0xAA, 0xAA, 0x10, 0x03 };
            // Length 0x0111 = 273 is refused while the 244-byte data frame passes.
            byte[] TooLong = { 0x10, 0x06, 0x00, 0x11, 0x01 };
            // Noise, a host-only ID and an oversize length are dropped; ack and data frames come out whole.
            byte[] Stream = new byte[] { 0x55, 0x03 }.Concat(Run).Concat(TooLong).Concat(Ack).Concat(Data).ToArray();

            List<byte> Buffer = new List<byte>();
            List<byte[]> Frames = new List<byte[]>();
            foreach (byte InByte in Stream)
            {
                // Returns true once Buffer holds one whole frame; the caller copies and clears it
                // before the next byte.
                if (DORMEVAN2012Adapter.Capture_Receive_Packet(Buffer, InByte))
                {
                    Frames.Add(Buffer.ToArray());
                    Buffer.Clear();
                }
            }
            // The noise bytes, the Run frame and the oversize header yield nothing, and parsing
            // still recovers at the Ack that follows.
            Assert.Equal(2, Frames.Count);
            Assert.Equal(Ack, Frames[0]);
            Assert.Equal(Data, Frames[1]);
        }

        [Fact]
        public void Calibration_file_is_read_whole_and_checked_back_by_table()
        {
            // A new GUID folder keeps the file apart; the finally block removes it even when an
            // assert fails.
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Folder);
            try
            {
                List<byte> Image = Calibration_Image();
                string FilePath = Path.Combine(Folder, "cal.bin");
                File.WriteAllBytes(FilePath, Image.ToArray());
                List<byte> Data = new List<byte>();
                // The image is exactly CalibrationDataLength bytes; the 2000-byte file further
                // down is refused.
                Assert.True(CalibrationFile.DORMEVAN2012.Read_Calibration_File(FilePath, ref Data));
                Assert.Equal(Image, Data);
                Assert.Equal("CN21800001", CalibrationFile.DORMEVAN2012.Get_Serial_Number_from_Calibration_Data(Data));

                // Readback of amplitude table 1 (272 bytes from 14 + 272) matches; one changed byte fails.
                List<byte> Readback = new byte[] { 0x10, 0x09, 0x01, 0x10, 0x01 }.Concat(Image.Skip(14 + 272).Take(272)).Concat(Trailer).ToList();
                // Sub ID 0x01 and length 0x0110 = 272 in the header tell the comparison which
                // table of Data to match.
                Assert.True(DORMEVAN2012Adapter.Compare_Calibration_Data(Readback, Data));
                // Index 100 lies in the payload (the header is bytes 0..4), so the match breaks.
                Readback[100]++;
                Assert.False(DORMEVAN2012Adapter.Compare_Calibration_Data(Readback, Data));

                // A file of another length, or none, is refused and leaves the data as it was.
                File.WriteAllBytes(FilePath, Image.Take(2000).ToArray());
                // On failure Data keeps its contents, which the Equal below checks after both the
                // short file and the missing one.
                Assert.False(CalibrationFile.DORMEVAN2012.Read_Calibration_File(FilePath, ref Data));
                Assert.False(CalibrationFile.DORMEVAN2012.Read_Calibration_File(Path.Combine(Folder, "none.bin"), ref Data));
                Assert.Equal(Image, Data);
            }
            finally
            {
                // Recursive delete takes cal.bin along with the folder.
                Directory.Delete(Folder, true);
            }
        }
    }
}
