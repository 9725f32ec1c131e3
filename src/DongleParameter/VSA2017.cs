using DeviceManagement;
using System;
using Unit;

namespace DongleParameter
{
	internal class VSA2017
	{
		private enum DataFormat
		{
			IQ,
			AM = 256
		}

		/// <summary>
		/// Stored as a byte in VSA2017Para.DemodulationMode; Null sends
		/// Set_Parameter_from_Frequency down the normal RBW and VBW path. An identifier can't start
		/// with a digit, hence the leading underscore on _8PSK, which Return_Demodulation_Name
		/// strips.
		/// </summary>
		public enum DemodulationMode
		{
			Null,
			AM,
			FM,
			PM,
			MSK,
			GMSK,
			BPSK,
			QPSK,
			_8PSK
		}

		/// <summary>
		/// Every non-null value sits in bits 12 to 14 (4096 is 0x1000, 20480 is 0x5000), the field
		/// the code isolates with the mask 0x7000. Set_Detector_Type relies on the numeric order
		/// and treats anything above Average as Max, Min or Normal.
		/// </summary>
		public enum DetectorType
		{
			Null = 0,
			Sample = 4096,
			Average = 8192,
			Max = 12288,
			Min = 16384,
			Normal = 20480
		}

		/// <summary>
		/// PLL is 0, so comparing a working mode with 0 elsewhere in the class means "not PLL".
		/// VSA2017Para.DongleWorkingMode caches the last loaded mode as an int, which lets Set_RBW
		/// tell when the mode has changed.
		/// </summary>
		public enum DongleWorkingMode
		{
			PLL,
			FFT,
			LowBand
		}

		/// <summary>
		/// Flag bits of the mode word ptlMode. Pass_Band is bit 1, the bit every PLL (swept) mode
		/// word of Set_PLL_RBW carries and no FFT or LowBand word does.
		/// </summary>
		public enum PlaybackMode
		{
			Pass_Band = 0x0002
		}

		private enum IQAnalysisMode
		{
			FFT,
			Demodulation
		}

		/// <summary>
		/// Chooses how Update_Frequency_And_Span finds the start. CenterFreq recomputes
		/// StartFrequency from CenterFrequency and span; StartFreq keeps the stored StartFrequency
		/// and derives the center from it.
		/// </summary>
		public enum UpdatedFrequencyType
		{
			StartFreq,
			CenterFreq
		}

		public static readonly int HoppingAmount;

		public static readonly uint FrequencyResolutionRatio;

		public static readonly byte CalibrationTableColumnCount;

		public static readonly byte CalibrationTableRowCount;

		public static readonly byte CalibrationParameterSize;

		public static readonly ushort CalibrationDataMaxValue;

		public static readonly byte FirFilterTableRowCount;

		public static readonly byte FirFilterTableColumnCount;

		/// <summary>
		/// 13.4 GHz, which is also the upper edge of the last band in Get_LoFrequency.
		/// </summary>
		public static readonly ulong Frequency12GHzMaxValue;

		/// <summary>
		/// Caps StartFrequency plus span in Update_Frequency_And_Span, outside LowBand.
		/// </summary>
		public static readonly ulong Frequency6GHzMaxValue;

		/// <summary>
		/// Step bounds for Set_Span: above a 2 GHz span the step is pinned at the maximum, and any
		/// step below the minimum is raised to it.
		/// </summary>
		private static readonly ulong StepFrequencyMaxValue;

		private static readonly ulong StepFrequencyMinValue;

		/// <summary>
		/// Full span of 6.188 GHz at the 4 MHz step gives 1548 points, which stays under this
		/// limit.
		/// </summary>
		public static readonly ushort PointsMaxValue;

		private static readonly ushort PointsMinValue;

		/// <summary>
		/// Value Get_Main_Period clamps to, and also returns when its conversion throws.
		/// </summary>
		private static readonly uint MainPeriodMaxValue;

		/// <summary>
		/// Cap used by Get_Sample_Buffer_Size, brought to a multiple of the CIC delay count there.
		/// </summary>
		private static readonly ushort SampleBufferSizeMaxValue;

		public static readonly ushort TxPointsMaxValue;

		private static readonly ushort TxPointsMinValue;

		/// <summary>
		/// Range of the low-pass filter register; Get_Lowpass_Filter_Bandwidth_Array emits one
		/// entry per value from min to max, 126 in all.
		/// </summary>
		private static readonly byte Max2112LPFMaxValue;

		public static readonly byte Max2112LPFMinValue;

		public static readonly byte Max2112LPFDefaultValue;

		/// <summary>
		/// FFT length written to ptlTxPoints in every non-PLL mode; only FFTDisplayPoints of these
		/// points are reported to the display.
		/// </summary>
		public static readonly ushort FFTCaculationPoints;

		public static readonly ushort FFTDisplayPoints;

		/// <summary>
		/// A center at or below 1 MHz selects LowBand; in the other modes StartFrequency is never
		/// allowed below this value.
		/// </summary>
		private static readonly ulong LowBandFrequencyThreshold;

		/// <summary>
		/// Lowest start allowed once span exceeds 2 GHz (PLLSpan[10]).
		/// </summary>
		public static readonly ulong FullSpanFrequencyMinValue;

		/// <summary>
		/// In FFT and LowBand modes, a ptlFrequency below this value sets ReverseFrequencyOfFFT.
		/// </summary>
		private static readonly ulong FrequencyReverseValueOfFFT;

		/// <summary>
		/// Window parameter at which Get_RBW_Of_FFT returns the center RBW (span/100) unchanged;
		/// RBW scales linearly with the ratio of the window parameter to this value.
		/// </summary>
		public static readonly double DefaultRBWWindowParameterOfFFT;

		/// <summary>
		/// Public, mutable and static, so one array is shared by every dongle. Set_FFT_RBW and
		/// Set_LowBand_RBW replace it with the RBW for window parameters 1 to 10, and its length
		/// fixes how many entries Get_RBW_Array_Of_FFT builds.
		/// </summary>
		public static double[] FFTRBW;

		/// <summary>
		/// Span breakpoints in Hz. Index 0 (1.35 MHz) separates FFT from PLL, and indices 1 to 9
		/// select the auto PLL RBW. Index 10 (2 GHz) decides whether points or step is fixed, and
		/// the last entry is the widest span Update_Span allows.
		/// </summary>
		private static readonly ulong[] PLLSpan;

		/// <summary>
		/// Set_DDS_Span snaps any span under the last entry (400 Hz) down to a 100 Hz multiple.
		/// </summary>
		private static readonly uint[] SpanOfDDS;

		/// <summary>
		/// Bounds of the five FFT ranges chosen in Set_FFT_RBW. The last bound is PLLSpan[0], so
		/// the FFT ranges end where PLL mode begins, and the first is the smallest span Update_Span
		/// allows.
		/// </summary>
		private static readonly uint[] FFTSpan;

		/// <summary>
		/// LowBand span bounds; a span above 1 MHz is pushed up to 2 MHz.
		/// </summary>
		private static readonly uint[] LowBandSpan;

		/// <summary>
		/// RBW in Hz for each PLL index 0 to 9; Set_VBW also compares RBW against these entries to
		/// choose a VBW row.
		/// </summary>
		public static readonly uint[] PLLRBW;

		/// <summary>
		/// ptlVBWTableIndex values start at this offset and subtracting it gives the VBW column, so
		/// only 7 and 8 are valid table indices.
		/// </summary>
		public static readonly byte VBWTableIndexOffset;

		/// <summary>
		/// Table index used when AutoVBW is on, one per VBW row; every entry equals the offset, so
		/// auto always takes the first column.
		/// </summary>
		private static readonly byte[] AutoVBWTableIndex;

		/// <summary>
		/// Rows follow the VBWIndex chosen by Set_VBW (row 0 for the widest RBW); columns follow
		/// ptlVBWTableIndex minus the offset. Each row starts with the second value of the row
		/// before it.
		/// </summary>
		public static readonly uint[,] VBW;

		public static readonly uint[] SampleRateOfAnalogDemodulation;

		/// <summary>
		/// Descending symbol-rate bounds for the three digital bands in
		/// Set_Digital_Demodulation_RBW. The third band, 100 to 35000, is also the one
		/// FrequencyOfDigitalDemodulationIsCenterFrequency tests for.
		/// </summary>
		private static readonly double[] SymbolRateOfDigitalDemodulation;

		public static readonly double DefaultSamplesDividedBySymbolOfAnalogDemodulation;

		public static readonly uint DefaultSampleRateOfAnalogDemodulation;

		/// <summary>
		/// Same values as the SamplesDividedBySymbol and SymbolRate that Set_Default_Value writes
		/// as literals.
		/// </summary>
		public static readonly double DefaultSamplesDividedBySymbolOfDigitalDemodulation;

		public static readonly uint DefaultSampleRateOfDigitalDemodulation;

		/// <summary>
		/// Breakpoints in dB for Set_Amplitude outside LowBand. The two ends clamp the input, and
		/// each band between neighbouring entries selects a VGC entry counted from VGCTableOffset.
		/// </summary>
		private static readonly double[] AmplitudeOfPLLOrFFT;

		/// <summary>
		/// LowBand amplitude range with its split point at 0. Below 0 the VGC value carries the
		/// level; at or above 0 the attenuator does.
		/// </summary>
		private static readonly double[] AmplitudeOfLowBand;

		/// <summary>
		/// Reference levels picked per mode: entry 0 for PLL index 8, entry 1 for PLL indices 0–7,
		/// entry 2 for index 9. Entries 3 to 6 serve the FFT and demodulation settings, and entry 7
		/// serves LowBand.
		/// </summary>
		private static readonly ushort[] ReferenceValue;

		/// <summary>
		/// VGC entry used at 0 dB and above; each 10 dB band below that adds one, up to this offset
		/// plus 5.
		/// </summary>
		private static readonly byte VGCTableOffset;

		public static readonly string[] IQModeDescription;

		/// <summary>
		/// Divided by the divider to build the text in Get_XTAL_Divider_Setting_Description.
		/// </summary>
		private static readonly double XTALFrequencyMHz;

		/// <summary>
		/// Smallest and largest divider searched when mapping a register value back to a divider.
		/// </summary>
		public static readonly byte[] XTALDividerValue;

		/// <summary>
		/// 33 is what Get_XTAL_Divider_Register_Value returns for divider 2, so the default reads
		/// as 10MHz at index 1.
		/// </summary>
		public static readonly byte DefaultXTALDividerRegister;

		public static readonly string[] ParameterTableDescription;

		/// <summary>
		/// Several assignments read fields set earlier in this constructor: the TxPoints limits,
		/// FFTDisplayPoints, FFTSpan's last entry and AutoVBWTableIndex. Their order must be kept,
		/// because moving one above its source would read zero or null.
		/// </summary>
		static VSA2017()
		{
			HoppingAmount = 501;
			FrequencyResolutionRatio = 10u;
			CalibrationTableColumnCount = 85;
			CalibrationTableRowCount = 6;
			CalibrationParameterSize = 4;
			CalibrationDataMaxValue = 4095;
			FirFilterTableRowCount = 20;
			FirFilterTableColumnCount = 31;
			Frequency12GHzMaxValue = 13400000000uL;
			Frequency6GHzMaxValue = 6200000000uL;
			StepFrequencyMaxValue = 4000000uL;
			StepFrequencyMinValue = 100uL;
			PointsMaxValue = 1551;
			PointsMinValue = 1;
			MainPeriodMaxValue = 4294967293u;
			SampleBufferSizeMaxValue = 4400;
			TxPointsMaxValue = PointsMaxValue;
			TxPointsMinValue = PointsMinValue;
			Max2112LPFMaxValue = 137;
			Max2112LPFMinValue = 12;
			Max2112LPFDefaultValue = 16;
			FFTCaculationPoints = 1024;
			// Integer half of 1024 is 512; 512 × 0.9 = 460.8, which rounds to 461 displayed bins.
			FFTDisplayPoints = Convert.ToUInt16(Math.Round(FFTCaculationPoints / 2 * 0.9));
			LowBandFrequencyThreshold = 1000000uL;
			FullSpanFrequencyMinValue = 12000000uL;
			FrequencyReverseValueOfFFT = 3100000000uL;
			DefaultRBWWindowParameterOfFFT = 5.0;
			FFTRBW = new double[10];
			PLLSpan = new ulong[] { 1350000uL, 2000000uL, 3000000uL, 5000000uL, 10000000uL, 20000000uL, 35000000uL, 50000000uL, 100000000uL, 200000000uL, 2000000000uL, 6188000000uL };
			SpanOfDDS = new uint[] { 100u, 200u, 300u, 400u };
			// Last entry is copied from PLLSpan[0], which is why PLLSpan has to be assigned first.
			FFTSpan = new uint[] { 100u, 400u, 25000u, 105000u, 500000u, Convert.ToUInt32(PLLSpan[0]) };
			LowBandSpan = new uint[] { 1000u, 1000000u, 2000000u };
			PLLRBW = new uint[] { 10000u, 20000u, 30000u, 50000u, 100000u, 200000u, 300000u, 500000u, 1000000u, 10000000u };
			VBWTableIndexOffset = 7;
			AutoVBWTableIndex = new byte[] { VBWTableIndexOffset, VBWTableIndexOffset, VBWTableIndexOffset, VBWTableIndexOffset, VBWTableIndexOffset, VBWTableIndexOffset };
			VBW = new uint[,]
			{
				{ 150000u, 75000u },
				{ 75000u, 37500u },
				{ 37500u, 18750u },
				{ 18750u, 9375u },
				{ 9375u, 4678u },
				{ 4678u, 2344u }
			};
			SampleRateOfAnalogDemodulation = new uint[] { 5u, 750u };
			SymbolRateOfDigitalDemodulation = new double[] { 1500000.0, 260000.0, 35000.0, 100.0 };
			DefaultSamplesDividedBySymbolOfAnalogDemodulation = 1000.0;
			DefaultSampleRateOfAnalogDemodulation = 100u;
			DefaultSamplesDividedBySymbolOfDigitalDemodulation = 10.0;
			DefaultSampleRateOfDigitalDemodulation = 101000u;
			AmplitudeOfPLLOrFFT = new double[] { -70.0, -60.0, -50.0, -40.0, -30.0, 0.0, 30.0 };
			AmplitudeOfLowBand = new double[] { -50.0, 0.0, 30.0 };
			ReferenceValue = new ushort[] { 59, 83, 59, 107, 93, 89, 129, 87 };
			VGCTableOffset = 201;
			IQModeDescription = new string[] { "Internal IQ", "External IQ" };
			XTALFrequencyMHz = 20.0;
			XTALDividerValue = new byte[] { 1, 8 };
			DefaultXTALDividerRegister = 33;
			ParameterTableDescription = new string[]
			{
				"CrystalDividerRegister", "LowpassFilterRegister", "ControlRegister ", "DetectorType", "AutoRBWOfPLL", "AutoRBWOfFFT", "AutoVBW", "RBWIndexOfPLL", "RBWWindowParameterOfFFT", "VBWIndex",
				"StartFrequency", "CenterFrequency", "SpanFrequency", "CenterFrequencyIsKey", "SetSpanWithCenterFrequency", "Amplitude", "AmplitudeUnitIndex", "AntennaFactor", "DemodulationMode", "SamplesDividedBySymbol",
				"SymbolRate", "FramePeriod", "AutoPhaseShift", "ShiftPhase", "SymbolDisplayNumberOfDigitalDemodulation", "TriggerIsOn", "EscapeFactorCoefficientIndexOfDensity", "FrequencyOffset", "AmplitudeOffset", "ExternalIQ",
				"ptlVBWTableIndex"
			};
		}

		/// <summary>
		/// Resets every user and register field, then runs the frequency and amplitude pipeline so
		/// the derived registers agree with those fields. With the defaults (center 1 GHz, span 1
		/// MHz) the mode is FFT: span stays 1 MHz and start becomes 999.5 MHz. Set_FFT_RBW then
		/// takes range 4, giving ptlMainPeriod 405000 and RBW 10000 Hz, and ReverseFrequencyOfFFT
		/// becomes true. Amplitude 0 selects VGC entry 201 with attenuation 0.
		/// </summary>
		public static void Set_Default_Value(ref DORMEVANDongleInfo _DORMEVANDongle, USBDongleInfo _USBDongle)
		{
			// Without a device, a USBDongleInfo is built with a zero handle, a fixed string, and
			// entry 1 of the DeviceManagement vendor and product ID tables.
			if (_USBDongle == null)
			{
				_DORMEVANDongle.USBDongleInfo = new USBDongleInfo(IntPtr.Zero, "CN63800001100", DeviceManagement.USBDongle.VendorID[1], DeviceManagement.USBDongle.ProductID[1]);
			}
			else
			{
				_DORMEVANDongle.USBDongleInfo = _USBDongle;
			}
			_DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey = false;
			_DORMEVANDongle.VSA2017Para.AutoRBWOfPLL = true;
			_DORMEVANDongle.VSA2017Para.AutoRBWOfFFT = true;
			_DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT = DefaultRBWWindowParameterOfFFT;
			_DORMEVANDongle.VSA2017Para.AutoVBW = true;
			_DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex = 0;
			_DORMEVANDongle.VSA2017Para.Amplitude = 0.0;
			_DORMEVANDongle.VSA2017Para.AntennaFactor = 0.0;
			_DORMEVANDongle.VSA2017Para.ptlMax2112ControlRegister = 15;
			_DORMEVANDongle.VSA2017Para.ptlMax2112LowpassFilterRegister = Max2112LPFDefaultValue;
			_DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister = DefaultXTALDividerRegister;
			// 8192 is DetectorType.Average.
			_DORMEVANDongle.VSA2017Para.DetectorType = 8192;
			_DORMEVANDongle.VSA2017Para.ptlPllDelayPeriod = 18000;
			_DORMEVANDongle.VSA2017Para.ptlADCTrgoPrescaler = 0;
			_DORMEVANDongle.VSA2017Para.ptlSampleIndex = 0;
			_DORMEVANDongle.VSA2017Para.CenterFrequency = 1000000000uL;
			_DORMEVANDongle.VSA2017Para.SpanFrequency = 1000000uL;
			// 501 matches the point count Set_Span forces for PLL spans up to 2 GHz.
			_DORMEVANDongle.VSA2017Para.ptlPoints = 501;
			_DORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency = true;
			_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
			_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 2;
			_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 2;
			_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 1u;
			_DORMEVANDongle.VSA2017Para.ptlDDSNumber = 1;
			// Only bit 15 is set; Set_Dongle_Switch_Bit carries that bit into every later mode
			// word.
			_DORMEVANDongle.VSA2017Para.ptlMode = 32768;
			// Null keeps Set_Parameter_from_Frequency on the normal RBW/VBW path.
			_DORMEVANDongle.VSA2017Para.DemodulationMode = Convert.ToByte(DemodulationMode.Null);
			_DORMEVANDongle.VSA2017Para.CurrentChartIndexOfDemodulation = 0;
			_DORMEVANDongle.VSA2017Para.AutoPhaseShift = true;
			_DORMEVANDongle.VSA2017Para.ShiftPhase = 0.0;
			// With 10 samples per symbol, this rate gives a 1,010,000 Hz span once a digital
			// demodulation mode is chosen.
			_DORMEVANDongle.VSA2017Para.SymbolRate = 101000uL;
			_DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol = 10.0;
			_DORMEVANDongle.VSA2017Para.FramePeriod = 4000u;
			_DORMEVANDongle.VSA2017Para.SymbolDisplayNumberOfDigitalDemodulation = 40;
			_DORMEVANDongle.VSA2017Para.DensityEscapeFactorCoefficientIndex = 1;
			_DORMEVANDongle.VSA2017Para.FrequencyOffset = 0;
			_DORMEVANDongle.VSA2017Para.AmplitudeOffset = 0.0;
			_DORMEVANDongle.VSA2017Para.ExternalIQ = false;
			_DORMEVANDongle.VSA2017Para.ScanMode = 0;
			_DORMEVANDongle.VSA2017Para.LoFrequency = 0uL;
			// Must run before Set_Amplitude, because Set_Amplitude picks its table from the
			// working mode that center and span define.
			Set_Parameter_from_Frequency(ref _DORMEVANDongle, UpdatedFrequencyType.CenterFreq);
			Set_Amplitude(ref _DORMEVANDongle, 0.0);
		}

		/// <summary>
		/// Chooses the LO for the band holding _inputFreq, stores it in LoFrequency and returns the
		/// input minus that LO. Up to 6.2 GHz the LO is 0 and the input comes back unchanged. For
		/// example, 8 GHz falls in [7.9, 9.7) GHz, takes LO 7.2 GHz and returns 800 MHz. Each LO
		/// lies below its band's lower edge, so the subtraction cannot wrap. At or above 13.4 GHz
		/// no branch matches, and the LoFrequency already stored is used.
		/// </summary>
		public static ulong Get_LoFrequency(ulong _inputFreq, ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (_inputFreq <= 6200000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 0uL;
			}
			else if (_inputFreq < 7100000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 5200000000uL;
			}
			else if (_inputFreq < 7900000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 6200000000uL;
			}
			else if (_inputFreq < 9700000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 7200000000uL;
			}
			else if (_inputFreq < 10000000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 4400000000uL;
			}
			else if (_inputFreq < 10500000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 6000000000uL;
			}
			else if (_inputFreq < 11000000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 8700000000uL;
			}
			else if (_inputFreq < 11600000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 6100000000uL;
			}
			else if (_inputFreq < 12300000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 6700000000uL;
			}
			else if (_inputFreq < 13000000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 7300000000uL;
			}
			else if (_inputFreq < 13400000000uL)
			{
				_DORMEVANDongle.VSA2017Para.LoFrequency = 7700000000uL;
			}
			return _inputFreq - _DORMEVANDongle.VSA2017Para.LoFrequency;
		}

		/// <summary>
		/// Decides the mode from the stored CenterFrequency and SpanFrequency, not from the cached
		/// DongleWorkingMode field. A center at or below 1 MHz wins over span; otherwise a span up
		/// to 1.35 MHz gives FFT. For example, center 1 GHz is FFT with span 1 MHz and PLL with
		/// span 2 MHz, while center 800 kHz is LowBand at any span.
		/// </summary>
		public static DongleWorkingMode Get_Dongle_Working_Mode(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (_DORMEVANDongle.VSA2017Para.CenterFrequency <= LowBandFrequencyThreshold)
			{
				return DongleWorkingMode.LowBand;
			}
			if (_DORMEVANDongle.VSA2017Para.SpanFrequency <= PLLSpan[0])
			{
				return DongleWorkingMode.FFT;
			}
			return DongleWorkingMode.PLL;
		}

		/// <summary>
		/// Reads only bits 12 to 14 of DetectorType. A field matching none of the five patterns, 0
		/// included, yields Null.
		/// </summary>
		public static DetectorType Get_Detector_Type(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if ((_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) == Convert.ToUInt16(DetectorType.Average))
			{
				return DetectorType.Average;
			}
			if ((_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) == Convert.ToUInt16(DetectorType.Sample))
			{
				return DetectorType.Sample;
			}
			if ((_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) == Convert.ToUInt16(DetectorType.Max))
			{
				return DetectorType.Max;
			}
			if ((_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) == Convert.ToUInt16(DetectorType.Min))
			{
				return DetectorType.Min;
			}
			if ((_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) == Convert.ToUInt16(DetectorType.Normal))
			{
				return DetectorType.Normal;
			}
			return DetectorType.Null;
		}


		public static string Get_IQ_Mode_Description(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (!_DORMEVANDongle.VSA2017Para.ExternalIQ)
			{
				return IQModeDescription[0];
			}
			return IQModeDescription[1];
		}

		/// <summary>
		/// Outside PLL mode, Max, Min and Normal detectors are not kept. When _mode carries any
		/// detector bit and the stored detector is above Average, bits 12–14 become Average and all
		/// other bits are kept. Callers run this before Return_Final_Mode so the forced value is
		/// what gets merged into ptlMode. Of the non-PLL base words in this class, only FFT range
		/// 0's has detector bits, so the other paths leave DetectorType as it is.
		/// </summary>
		private static void Set_Detector_Type(ushort _mode, ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if ((_mode & 0x7000) != 0 && Get_Dongle_Working_Mode(_DORMEVANDongle) != 0 && (_DORMEVANDongle.VSA2017Para.DetectorType & 0x7000) > Convert.ToUInt16(DetectorType.Average))
			{
				_DORMEVANDongle.VSA2017Para.DetectorType = Convert.ToUInt16(_DORMEVANDongle.VSA2017Para.DetectorType & 0x8FFF | (int)DetectorType.Average);
			}
		}

		/// <summary>
		/// False whenever the current ptlMode has no detector bits, since Return_Final_Mode would
		/// not place a detector there. In PLL mode any detector is allowed; elsewhere only Sample,
		/// Average and Null are, matching what Set_Detector_Type forces.
		/// </summary>
		public static bool CanModifyDetectorTypeOrNot(DORMEVANDongleInfo _DORMEVANDongle, DetectorType _DetectorType)
		{
			if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x7000) == 0)
			{
				return false;
			}
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
			{
				return true;
			}
			switch (_DetectorType)
			{
			case DetectorType.Max:
			case DetectorType.Min:
			case DetectorType.Normal:
				return false;
			}
			return true;
		}

		/// <summary>
		/// LowBand derives span as twice the center, so span is not editable there.
		/// </summary>
		public static bool CanModifySpanOrNot(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.LowBand)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Depends only on bit 4 of the current ptlMode, not on the working mode.
		/// </summary>
		public static bool CanModifyMainPeriodOrNot(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x10) != 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True only above 2 GHz (PLLSpan[10]). There Set_Span fixes the step and lets the point
		/// count follow the span; at or below 2 GHz, points are fixed at 501.
		/// </summary>
		private static bool CanModifyPointsOrNot(ulong _span)
		{
			if (_span > PLLSpan[10])
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Set_VBW writes VBW only in PLL mode, so VBW is editable only there.
		/// </summary>
		public static bool CanModifyVBWOrNot(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Maps SetSpanWithCenterFrequency to the value Update_Frequency_And_Span uses: true
		/// recomputes start from center, false keeps the stored start.
		/// </summary>
		public static UpdatedFrequencyType Return_Updated_Frequency_Type(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (!_DORMEVANDongle.VSA2017Para.SetSpanWithCenterFrequency)
			{
				return UpdatedFrequencyType.StartFreq;
			}
			return UpdatedFrequencyType.CenterFreq;
		}

		/// <summary>
		/// Sets or clears only bit 11 (0x800) of ptlMode from ExternalIQ, the same bit
		/// Return_Final_Mode writes.
		/// </summary>
		public static void Set_IQ_Mode(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (!_DORMEVANDongle.VSA2017Para.ExternalIQ)
			{
				_DORMEVANDongle.VSA2017Para.ptlMode = Convert.ToUInt16(_DORMEVANDongle.VSA2017Para.ptlMode & 0xF7FF);
			}
			else
			{
				_DORMEVANDongle.VSA2017Para.ptlMode = Convert.ToUInt16(_DORMEVANDongle.VSA2017Para.ptlMode | 0x800);
			}
		}

		/// <summary>
		/// Builds the device mode word from a per-mode base word. If the base has detector bits,
		/// bits 12–14 are replaced by _DetectorType, which is ORed in whole. Bits 9 and 10 are then
		/// cleared and replaced by _IQSampleControl, and bit 11 follows _ExternalIQ. For example,
		/// base 41314 with Average 8192, trigger 512 and internal IQ gives 41314 &amp; 0x8FFF =
		/// 33122, then | 8192 = 41314, then | 512 = 41826.
		/// </summary>
		public static ushort Return_Final_Mode(ushort _inputMode, ushort _DetectorType, ushort _IQSampleControl, bool _ExternalIQ)
		{
			if ((_inputMode & 0x7000) != 0)
			{
				_inputMode = Convert.ToUInt16(_inputMode & 0x8FFF | _DetectorType);
			}
			_inputMode = Convert.ToUInt16(_inputMode & 0xF9FF);
			_inputMode = Convert.ToUInt16(_inputMode | _IQSampleControl);
			if (!_ExternalIQ)
			{
				_inputMode = Convert.ToUInt16(_inputMode & 0xF7FF);
			}
			else
			{
				_inputMode = Convert.ToUInt16(_inputMode | 0x800);
			}
			return _inputMode;
		}

		/// <summary>
		/// Acts only in FFT or LowBand mode, where the flag follows whether the final ptlFrequency
		/// is below 3.1 GHz, including any offset Set_FFT_RBW applied. In PLL mode the previous
		/// value is left. That dependency is why Set_Parameter_from_Frequency calls this last.
		/// </summary>
		private static void Set_Reverse_Flag(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) != 0)
			{
				if (_DORMEVANDongle.VSA2017Para.ptlFrequency < FrequencyReverseValueOfFFT)
				{
					_DORMEVANDongle.VSA2017Para.ReverseFrequencyOfFFT = true;
				}
				else
				{
					_DORMEVANDongle.VSA2017Para.ReverseFrequencyOfFFT = false;
				}
			}
		}

		/// <summary>
		/// Snaps a span below 400 Hz to the 100 Hz step just below it, with anything under 200 Hz
		/// becoming 100 Hz. For example, 250 Hz stops at i = 2 (250 &lt; 300) and becomes 200, and
		/// 50 Hz becomes 100. Spans of 400 Hz or more are left as they are.
		/// </summary>
		private static void Set_DDS_Span(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (!(_DORMEVANDongle.VSA2017Para.SpanFrequency >= SpanOfDDS[SpanOfDDS.Length - 1]))
			{
				// Starts at 1 because each hit writes the entry before the first larger one.
				for (int i = SpanOfDDS.GetLowerBound(0) + 1; i < SpanOfDDS.GetLength(0); i++)
				{
					if (_DORMEVANDongle.VSA2017Para.SpanFrequency < SpanOfDDS[i])
					{
						_DORMEVANDongle.VSA2017Para.SpanFrequency = SpanOfDDS[i - 1];
						break;
					}
				}
			}
		}

		/// <summary>
		/// Puts span on a grid the sweep can produce. In PLL mode up to 2 GHz the points are 501
		/// and the step is span/500 rounded, so 3,333,333 Hz gives step 6667 and span 3,333,500.
		/// Above 2 GHz the step is 4 MHz and points = span/step + 1, so 6,188,000,000 Hz gives 1548
		/// points. Other modes only snap small spans. Last, the step is raised to at least 100 Hz;
		/// in non-PLL modes this touches only the stored step.
		/// </summary>
		private static void Set_Span(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
			{
				if (!CanModifyPointsOrNot(_DORMEVANDongle.VSA2017Para.SpanFrequency))
				{
					_DORMEVANDongle.VSA2017Para.ptlPoints = 501;
					_DORMEVANDongle.VSA2017Para.ptlStepFrequency = Convert.ToUInt64(Math.Round(Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SpanFrequency) / Convert.ToDouble(_DORMEVANDongle.VSA2017Para.ptlPoints - 1)));
				}
				else
				{
					_DORMEVANDongle.VSA2017Para.ptlStepFrequency = StepFrequencyMaxValue;
					_DORMEVANDongle.VSA2017Para.ptlPoints = Convert.ToUInt16(Math.Round((double)_DORMEVANDongle.VSA2017Para.SpanFrequency / (double)_DORMEVANDongle.VSA2017Para.ptlStepFrequency + 1.0));
				}
				// Rebuilds span as step × (points − 1) so span, step and points always agree.
				_DORMEVANDongle.VSA2017Para.SpanFrequency = _DORMEVANDongle.VSA2017Para.ptlStepFrequency * Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.ptlPoints - 1);
			}
			else
			{
				Set_DDS_Span(ref _DORMEVANDongle);
			}
			if (_DORMEVANDongle.VSA2017Para.ptlStepFrequency < StepFrequencyMinValue)
			{
				_DORMEVANDongle.VSA2017Para.ptlStepFrequency = StepFrequencyMinValue;
			}
		}

		/// <summary>
		/// Copies bit 15 of the current ptlMode into _mode, overriding the table word's bit 15, so
		/// that bit survives every RBW or demodulation change.
		/// </summary>
		private static ushort Set_Dongle_Switch_Bit(DORMEVANDongleInfo _DORMEVANDongle, ushort _mode)
		{
			if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x8000) == 0)
			{
				_mode = Convert.ToUInt16(_mode & 0x7FFF);
			}
			else
			{
				_mode = Convert.ToUInt16(_mode | 0x8000);
			}
			return _mode;
		}

		/// <summary>
		/// In LowBand the span is twice the center, so the sweep always starts at 0. A center above
		/// 500 kHz, which would give a span between 1 and 2 MHz, is moved to 1 MHz with a 2 MHz
		/// span. CenterFrequencyIsKey then makes ptlFrequency the center.
		/// </summary>
		private static void Update_Frequency_And_Span(ref DORMEVANDongleInfo _DORMEVANDongle, UpdatedFrequencyType _UpdatedFrequencyType)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.LowBand)
			{
				_DORMEVANDongle.VSA2017Para.SpanFrequency = _DORMEVANDongle.VSA2017Para.CenterFrequency * 2;
				if (_DORMEVANDongle.VSA2017Para.SpanFrequency > LowBandSpan[1] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= LowBandSpan[2])
				{
					_DORMEVANDongle.VSA2017Para.SpanFrequency = LowBandSpan[2];
					_DORMEVANDongle.VSA2017Para.CenterFrequency = _DORMEVANDongle.VSA2017Para.SpanFrequency / 2;
				}
				_DORMEVANDongle.VSA2017Para.StartFrequency = _DORMEVANDongle.VSA2017Para.CenterFrequency - _DORMEVANDongle.VSA2017Para.SpanFrequency / 2;
				_DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey = true;
			}
			else
			{
				// Span is gridded first, because the start limits below depend on the final span.
				Set_Span(ref _DORMEVANDongle);
				_DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey = false;
				if (_UpdatedFrequencyType == UpdatedFrequencyType.CenterFreq)
				{
					// Guards the unsigned subtraction: a center below half the span would wrap, so
					// start becomes 0 and is then lifted to the 1 MHz floor.
					if (_DORMEVANDongle.VSA2017Para.CenterFrequency < _DORMEVANDongle.VSA2017Para.SpanFrequency / 2)
					{
						_DORMEVANDongle.VSA2017Para.StartFrequency = 0uL;
					}
					else
					{
						_DORMEVANDongle.VSA2017Para.StartFrequency = _DORMEVANDongle.VSA2017Para.CenterFrequency - _DORMEVANDongle.VSA2017Para.SpanFrequency / 2;
					}
				}
				// Clamps start into [1 MHz, 6.2 GHz − span], and for spans over 2 GHz to at least
				// 12 MHz; center is then rebuilt from start. For example, span 6.188 GHz leaves an
				// upper bound of 12 MHz, so start is 12 MHz and center 3.106 GHz whatever center
				// was requested. With StartFreq, the stored start goes through the same clamps.
				_DORMEVANDongle.VSA2017Para.StartFrequency = Math.Max(_DORMEVANDongle.VSA2017Para.StartFrequency, LowBandFrequencyThreshold);
				_DORMEVANDongle.VSA2017Para.StartFrequency = Math.Min(_DORMEVANDongle.VSA2017Para.StartFrequency, Frequency6GHzMaxValue - _DORMEVANDongle.VSA2017Para.SpanFrequency);
				if (_DORMEVANDongle.VSA2017Para.SpanFrequency > PLLSpan[10])
				{
					_DORMEVANDongle.VSA2017Para.StartFrequency = Math.Max(_DORMEVANDongle.VSA2017Para.StartFrequency, FullSpanFrequencyMinValue);
				}
				_DORMEVANDongle.VSA2017Para.CenterFrequency = _DORMEVANDongle.VSA2017Para.StartFrequency + _DORMEVANDongle.VSA2017Para.SpanFrequency / 2;
			}
		}

		/// <summary>
		/// Main entry point after any frequency, span or mode change. Demodulation runs first
		/// because it rewrites SpanFrequency from symbol rate and samples per symbol, and that span
		/// then goes through the usual span and start clamps. ptlFrequency is set before Set_RBW
		/// because FFT ranges 0–2 shift it by an offset, and the reverse flag is computed last from
		/// the shifted value. With demodulation active, the RBW and VBW tables are skipped, since
		/// the demodulation path has already written the mode word.
		/// </summary>
		public static void Set_Parameter_from_Frequency(ref DORMEVANDongleInfo _DORMEVANDongle, UpdatedFrequencyType _UpdatedFrequencyType)
		{
			if (_DORMEVANDongle.VSA2017Para.DemodulationMode != Convert.ToByte(DemodulationMode.Null))
			{
				Set_Digital_Demodulation_RBW(ref _DORMEVANDongle);
			}
			Update_Frequency_And_Span(ref _DORMEVANDongle, _UpdatedFrequencyType);
			if (_DORMEVANDongle.VSA2017Para.CenterFrequencyIsKey)
			{
				_DORMEVANDongle.VSA2017Para.ptlFrequency = _DORMEVANDongle.VSA2017Para.CenterFrequency;
			}
			else
			{
				_DORMEVANDongle.VSA2017Para.ptlFrequency = _DORMEVANDongle.VSA2017Para.StartFrequency;
			}
			if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.Null))
			{
				Set_RBW(ref _DORMEVANDongle);
				Set_VBW(ref _DORMEVANDongle);
			}
			Set_Reverse_Flag(ref _DORMEVANDongle);
		}

		/// <summary>
		/// Clamps span to 100 Hz…6.188 GHz and grids it, but leaves start, center, ptlFrequency and
		/// the RBW registers alone; in this class those are derived only in
		/// Set_Parameter_from_Frequency. Does nothing in LowBand, where span follows center.
		/// </summary>
		public static void Update_Span(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) != DongleWorkingMode.LowBand)
			{
				_DORMEVANDongle.VSA2017Para.SpanFrequency = Math.Max(_DORMEVANDongle.VSA2017Para.SpanFrequency, FFTSpan[0]);
				_DORMEVANDongle.VSA2017Para.SpanFrequency = Math.Min(_DORMEVANDongle.VSA2017Para.SpanFrequency, PLLSpan[PLLSpan.Length - 1]);
				Set_Span(ref _DORMEVANDongle);
			}
		}

		/// <summary>
		/// Loads the register set for PLL RBW index _index (RBW = PLLRBW[_index]) and builds
		/// ptlMode from that index's base word. Indices 8 and 9 set only main period, buffer size
		/// and reference, so the CIC counts and ptlRBWTableIndex stay from whatever ran before.
		/// Only 0 to 9 have branches; any other value leaves mode 0 and RBWIndexOfPLL unchanged.
		/// ptlTxPoints takes ptlPoints, so Set_Span must already have run.
		/// </summary>
		public static void Set_PLL_RBW(ref DORMEVANDongleInfo _DORMEVANDongle, int _index)
		{
			ushort mode = 0;
			if (_index == 9)
			{
				mode = 41346;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 47700u;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 80;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 9;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[2];
			}
			else if (_index == 8)
			{
				mode = 41218;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 47700u;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 80;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 8;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[0];
			}
			else if (_index == 7)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 0;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 108000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 2;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 160;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 7;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 6)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 108000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 4;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 320;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 6;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 5)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 108000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 2;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 320;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 5;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 4)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 8;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 8;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 180000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 2;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 640;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 4;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 3)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 16;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 12;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 270000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 2;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 1280;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 3;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 2)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 32;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 16;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 360000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 3;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2560;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 2;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 1)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 32;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 16;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 360000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 1;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2560;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 1;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			else if (_index == 0)
			{
				mode = 41314;
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 32;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 16;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 450000u;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 0;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2560;
				_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL = 0;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[1];
			}
			mode = Set_Dongle_Switch_Bit(_DORMEVANDongle, mode);
			// In PLL mode the trigger uses bit 9 (512); Return_Final_Mode clears bits 9 and 10
			// before adding it.
			ushort iqSampleControl = 0;
			if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
			{
				iqSampleControl = 512;
			}
			_DORMEVANDongle.VSA2017Para.RBW = PLLRBW[_DORMEVANDongle.VSA2017Para.RBWIndexOfPLL];
			_DORMEVANDongle.VSA2017Para.DongleWorkingMode = Convert.ToInt32(DongleWorkingMode.PLL);
			_DORMEVANDongle.VSA2017Para.ptlMode = Return_Final_Mode(mode, _DORMEVANDongle.VSA2017Para.DetectorType, iqSampleControl, _DORMEVANDongle.VSA2017Para.ExternalIQ);
			_DORMEVANDongle.VSA2017Para.ptlTxPoints = _DORMEVANDongle.VSA2017Para.ptlPoints;
		}

		/// <summary>
		/// Manual mode reuses RBWIndexOfPLL; auto mode picks a wider RBW for a wider span. For
		/// example, a 10 MHz span gives index 5 (200 kHz) and 60 MHz gives 8 (1 MHz); every span
		/// from 50 MHz up to just under 200 MHz gives 8. Index 0 comes only from spans of 1.35 MHz
		/// or less, which Get_Dongle_Working_Mode treats as FFT, so auto through Set_RBW never
		/// reaches it.
		/// </summary>
		public static void Set_PLL_RBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			int index = 0;
			if (!_DORMEVANDongle.VSA2017Para.AutoRBWOfPLL)
			{
				index = _DORMEVANDongle.VSA2017Para.RBWIndexOfPLL;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[9])
			{
				index = 9;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[8])
			{
				index = 8;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[7])
			{
				index = 8;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[6])
			{
				index = 7;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[5])
			{
				index = 6;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[4])
			{
				index = 5;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[3])
			{
				index = 4;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[2])
			{
				index = 3;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= PLLSpan[1])
			{
				index = 2;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency > PLLSpan[0])
			{
				index = 1;
			}
			Set_PLL_RBW(ref _DORMEVANDongle, index);
		}

		/// <summary>
		/// Programs one of five FFT ranges for the current span. Range 0 (100–400 Hz) derives main
		/// period and DDS count from span: 100 Hz gives 405000 and 15000. Ranges 1 and 2 lower
		/// ptlFrequency by span × 10 / 9 × 2 in integer steps, so 10 kHz gives 100000 / 9 = 11111,
		/// doubled to 22222 Hz. Range 4 keeps the CIC counts and table index set earlier.
		/// </summary>
		private static void Set_FFT_RBW(ref DORMEVANDongleInfo _DORMEVANDongle, int _index)
		{
			ushort mode = 0;
			ushort iqSampleControl = 0;
			if (_index == 0)
			{
				mode = 41072;
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					iqSampleControl = 512;
				}
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(40500000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 33554432u;
				_DORMEVANDongle.VSA2017Para.ptlDDSNumber = Convert.ToUInt16(1500000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 1;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 240;
				// After Set_DDS_Span, a range-0 span is one of these four values. Each gets a
				// fixed upward shift: 23333 Hz for 100 and 300, 23111 Hz for 200 and 400.
				if (_DORMEVANDongle.VSA2017Para.SpanFrequency == 100L || _DORMEVANDongle.VSA2017Para.SpanFrequency == 300L)
				{
					_DORMEVANDongle.VSA2017Para.ptlFrequency += 23333uL;
				}
				else if (_DORMEVANDongle.VSA2017Para.SpanFrequency == 200L || _DORMEVANDongle.VSA2017Para.SpanFrequency == 400L)
				{
					_DORMEVANDongle.VSA2017Para.ptlFrequency += 23111uL;
				}
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[6];
			}
			else if (_index == 1)
			{
				mode = 32888;
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					iqSampleControl = 512;
				}
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(202500000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				// Range 1 only sees spans above 400 Hz, so 20,250,000 / span stays at most 50498
				// and fits a ushort; 10 kHz gives 2025.
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(20250000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 1073741824u;
				_DORMEVANDongle.VSA2017Para.ptlDDSNumber = 3000;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 5;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 4200;
				_DORMEVANDongle.VSA2017Para.ptlFrequency -= _DORMEVANDongle.VSA2017Para.SpanFrequency * 10 / 9 * 2;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[5];
			}
			else if (_index == 2)
			{
				mode = 32888;
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					iqSampleControl = 512;
				}
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(202500000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(20200000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 1073741824u;
				_DORMEVANDongle.VSA2017Para.ptlDDSNumber = 3000;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 5;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 4200;
				_DORMEVANDongle.VSA2017Para.ptlFrequency -= _DORMEVANDongle.VSA2017Para.SpanFrequency * 10 / 9 * 2;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[5];
			}
			else if (_index == 3)
			{
				mode = 32872;
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					// Ranges 3 and 4 put the trigger in bit 10 instead of bit 9.
					iqSampleControl = 1024;
				}
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(405000000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(40500000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 0;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 5;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2200;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[4];
			}
			else if (_index == 4)
			{
				mode = 32904;
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					iqSampleControl = 1024;
				}
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(405000000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(80500000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 1100;
				_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[3];
			}
			mode = Set_Dongle_Switch_Bit(_DORMEVANDongle, mode);
			_DORMEVANDongle.VSA2017Para.DongleWorkingMode = Convert.ToInt32(DongleWorkingMode.FFT);
			// Runs before Return_Final_Mode so a detector forced to Average is what the word
			// receives.
			Set_Detector_Type(mode, ref _DORMEVANDongle);
			_DORMEVANDongle.VSA2017Para.ptlMode = Return_Final_Mode(mode, _DORMEVANDongle.VSA2017Para.DetectorType, iqSampleControl, _DORMEVANDongle.VSA2017Para.ExternalIQ);
			_DORMEVANDongle.VSA2017Para.ptlTxPoints = FFTCaculationPoints;
			// RBW is span/100 scaled by the window parameter, e.g. span 1 MHz with window 5 gives
			// 10000 Hz; FFTRBW is refilled with the values for windows 1 to 10.
			_DORMEVANDongle.VSA2017Para.RBW = Get_RBW_Of_FFT(Convert.ToUInt32(_DORMEVANDongle.VSA2017Para.SpanFrequency / 100uL), _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);
			FFTRBW = Get_RBW_Array_Of_FFT(Convert.ToUInt32(_DORMEVANDongle.VSA2017Para.SpanFrequency / 100uL));
		}

		/// <summary>
		/// Picks the range from span: [100, 400] → 0, (400, 25000) → 1, [25000, 105000) → 2,
		/// [105000, 500000] → 3, (500000, 1.35 MHz] → 4. A span in none of these keeps index 0.
		/// Afterwards the reference level is lowered by the window parameter's excess over 5;
		/// window 7 lowers it by 2.
		/// </summary>
		private static void Set_FFT_RBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			int index = 0;
			if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= FFTSpan[0] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= FFTSpan[1])
			{
				index = 0;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency > FFTSpan[1] && _DORMEVANDongle.VSA2017Para.SpanFrequency < FFTSpan[2])
			{
				index = 1;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= FFTSpan[2] && _DORMEVANDongle.VSA2017Para.SpanFrequency < FFTSpan[3])
			{
				index = 2;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= FFTSpan[3] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= FFTSpan[4])
			{
				index = 3;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= FFTSpan[4] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= FFTSpan[5])
			{
				index = 4;
			}
			Set_FFT_RBW(ref _DORMEVANDongle, index);
			_DORMEVANDongle.VSA2017Para.ReferenceValue -= _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT - 5.0;
		}

		/// <summary>
		/// Range 0 covers spans of 1 kHz–1 MHz and range 1 covers spans up to 2 MHz. Main period
		/// and trigger period both fall as span grows: span 1 MHz gives 1,458,000 and 60, with
		/// 60.75 truncated by integer division. Unlike the FFT ranges, ptlFrequency is not shifted,
		/// and the trigger always uses bit 10.
		/// </summary>
		private static void Set_LowBand_RBW(ref DORMEVANDongleInfo _DORMEVANDongle, int _index)
		{
			ushort mode = 0;
			ushort iqSampleControl = 0;
			if (_index == 0)
			{
				mode = 33004;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(1458000000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(60750000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 5;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2100;
			}
			else if (_index == 1)
			{
				mode = 32996;
				_DORMEVANDongle.VSA2017Para.ptlMainPeriod = Convert.ToUInt32(2916000000000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(121500000uL / _DORMEVANDongle.VSA2017Para.SpanFrequency);
				_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
				_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
				_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 0;
				_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 5;
				_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 1100;
			}
			mode = Set_Dongle_Switch_Bit(_DORMEVANDongle, mode);
			if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
			{
				iqSampleControl = 1024;
			}
			_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[7];
			_DORMEVANDongle.VSA2017Para.DongleWorkingMode = Convert.ToInt32(DongleWorkingMode.LowBand);
			Set_Detector_Type(mode, ref _DORMEVANDongle);
			_DORMEVANDongle.VSA2017Para.ptlMode = Return_Final_Mode(mode, _DORMEVANDongle.VSA2017Para.DetectorType, iqSampleControl, _DORMEVANDongle.VSA2017Para.ExternalIQ);
			_DORMEVANDongle.VSA2017Para.ptlTxPoints = FFTCaculationPoints;
			_DORMEVANDongle.VSA2017Para.RBW = Get_RBW_Of_FFT(Convert.ToUInt32(_DORMEVANDongle.VSA2017Para.SpanFrequency / 100uL), _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT);
			FFTRBW = Get_RBW_Array_Of_FFT(Convert.ToUInt32(_DORMEVANDongle.VSA2017Para.SpanFrequency / 100uL));
		}

		/// <summary>
		/// Any span outside both ranges falls back to range 0; the reference level is then lowered
		/// by the window parameter's excess over 5, as in Set_FFT_RBW.
		/// </summary>
		private static void Set_LowBand_RBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			int index = 0;
			if (_DORMEVANDongle.VSA2017Para.SpanFrequency >= LowBandSpan[0] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= LowBandSpan[1])
			{
				index = 0;
			}
			else if (_DORMEVANDongle.VSA2017Para.SpanFrequency > LowBandSpan[1] && _DORMEVANDongle.VSA2017Para.SpanFrequency <= LowBandSpan[2])
			{
				index = 1;
			}
			Set_LowBand_RBW(ref _DORMEVANDongle, index);
			_DORMEVANDongle.VSA2017Para.ReferenceValue -= _DORMEVANDongle.VSA2017Para.RBWWindowParameterOfFFT - 5.0;
		}

		/// <summary>
		/// Compares the mode derived from center and span with the mode cached by the last RBW load
		/// to detect a mode change. In PLL mode a manual RBW is reloaded only on such a change, so
		/// span edits keep the user's index. FFT and LowBand are always reloaded, because their
		/// registers are computed from span.
		/// </summary>
		public static void Set_RBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			DongleWorkingMode dongleWorkingMode = Get_Dongle_Working_Mode(_DORMEVANDongle);
			bool workingModeChanged = false;
			if (_DORMEVANDongle.VSA2017Para.DongleWorkingMode != Convert.ToInt32(dongleWorkingMode))
			{
				workingModeChanged = true;
			}
			if (dongleWorkingMode == DongleWorkingMode.PLL)
			{
				if (_DORMEVANDongle.VSA2017Para.AutoRBWOfPLL || workingModeChanged)
				{
					Set_PLL_RBW(ref _DORMEVANDongle);
				}
			}
			else if (dongleWorkingMode == DongleWorkingMode.LowBand)
			{
				Set_LowBand_RBW(ref _DORMEVANDongle);
			}
			else if (dongleWorkingMode == DongleWorkingMode.FFT)
			{
				Set_FFT_RBW(ref _DORMEVANDongle);
			}
		}

		/// <summary>
		/// Writes the demodulation register set and records the working mode as FFT for every
		/// modulation. Digital modes pick one of three symbol-rate bands and set span to SymbolRate
		/// × SamplesDividedBySymbol. For example, 101000 × 10 = 1,010,000 Hz lands in band 2:
		/// trigger period 9e7 / 1.01e6 = 89.1, rounded to 89, and main period 1800 × 4000 =
		/// 7,200,000. A symbol rate outside 100 Hz–1.5 MHz matches no band and leaves mode 0.
		/// </summary>
		private static void Set_Digital_Demodulation_RBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			ushort mode = 0;
			ushort iqSampleControl = 0;
			if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.BPSK) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.QPSK) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode._8PSK) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.GMSK) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.MSK))
			{
				if (_DORMEVANDongle.VSA2017Para.SymbolRate <= SymbolRateOfDigitalDemodulation[0] && _DORMEVANDongle.VSA2017Para.SymbolRate > SymbolRateOfDigitalDemodulation[1])
				{
					mode = 32904;
					if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
					{
						iqSampleControl = 1024;
					}
					_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 1800 * _DORMEVANDongle.VSA2017Para.FramePeriod;
					_DORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.SymbolRate * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);
					_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(180000000.0 / (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
					_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 1100;
					_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[4];
				}
				else if (_DORMEVANDongle.VSA2017Para.SymbolRate <= SymbolRateOfDigitalDemodulation[1] && _DORMEVANDongle.VSA2017Para.SymbolRate > SymbolRateOfDigitalDemodulation[2])
				{
					mode = 33000;
					if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
					{
						iqSampleControl = 1024;
					}
					_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 1800 * _DORMEVANDongle.VSA2017Para.FramePeriod;
					_DORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.SymbolRate * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);
					_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(90000000.0 / (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
					_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
					_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 0;
					_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 3;
					_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2200;
					_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[4];
				}
				else if (_DORMEVANDongle.VSA2017Para.SymbolRate <= SymbolRateOfDigitalDemodulation[2] && _DORMEVANDongle.VSA2017Para.SymbolRate >= SymbolRateOfDigitalDemodulation[3])
				{
					mode = 32888;
					if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
					{
						iqSampleControl = 512;
					}
					_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 1800 * _DORMEVANDongle.VSA2017Para.FramePeriod;
					_DORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.SymbolRate * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);
					_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(45000000.0 / (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
					_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 536870912u + Convert.ToUInt32(1173450.0 * (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) / 10000.0));
					_DORMEVANDongle.VSA2017Para.ptlDDSNumber = 3000;
					_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 3;
					_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 4200;
					_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[4];
				}
			}
			else if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.AM) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.FM) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.PM))
			{
				// PM keeps the span already stored; only AM and FM derive span from the symbol
				// rate.
				if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.PM))
				{
					mode = 33000;
					_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 1800 * _DORMEVANDongle.VSA2017Para.FramePeriod;
					_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(90000000.0 / (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
					_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 2;
					_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 0;
					_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 3;
					_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 2200;
					_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[4];
				}
				else if (_DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.AM) || _DORMEVANDongle.VSA2017Para.DemodulationMode == Convert.ToByte(DemodulationMode.FM))
				{
					mode = 32888;
					_DORMEVANDongle.VSA2017Para.ptlMainPeriod = 1800 * _DORMEVANDongle.VSA2017Para.FramePeriod;
					_DORMEVANDongle.VSA2017Para.SpanFrequency = Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.SymbolRate * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol);
					_DORMEVANDongle.VSA2017Para.ptlADCTrgoPeriod = Convert.ToUInt16(45000000.0 / (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) * _DORMEVANDongle.VSA2017Para.SamplesDividedBySymbol));
					_DORMEVANDongle.VSA2017Para.ptlCICDelayCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICLoopCount = 4;
					_DORMEVANDongle.VSA2017Para.ptlCICShiftCount = 4;
					// The DDS increment grows linearly with symbol rate on top of a fixed base;
					// each 10000 symbols/s adds 1,173,450.
					_DORMEVANDongle.VSA2017Para.ptlDDSIncrement = 536870912u + Convert.ToUInt32(1173450.0 * (Convert.ToDouble(_DORMEVANDongle.VSA2017Para.SymbolRate) / 10000.0));
					_DORMEVANDongle.VSA2017Para.ptlDDSNumber = 3000;
					_DORMEVANDongle.VSA2017Para.ptlRBWTableIndex = 3;
					_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize = 4400;
					_DORMEVANDongle.VSA2017Para.ReferenceValue = ReferenceValue[3];
				}
				// Analog modes always put the trigger in bit 10.
				if (_DORMEVANDongle.VSA2017Para.TriggerIsOn)
				{
					iqSampleControl = 1024;
				}
			}
			mode = Set_Dongle_Switch_Bit(_DORMEVANDongle, mode);
			_DORMEVANDongle.VSA2017Para.DongleWorkingMode = Convert.ToInt32(DongleWorkingMode.FFT);
			Set_Detector_Type(mode, ref _DORMEVANDongle);
			_DORMEVANDongle.VSA2017Para.ptlMode = Return_Final_Mode(mode, _DORMEVANDongle.VSA2017Para.DetectorType, iqSampleControl, _DORMEVANDongle.VSA2017Para.ExternalIQ);
			_DORMEVANDongle.VSA2017Para.ptlTxPoints = FFTCaculationPoints;
			// Demodulation RBW is span/100 with no window scaling.
			_DORMEVANDongle.VSA2017Para.RBW = Convert.ToUInt32(_DORMEVANDongle.VSA2017Para.SpanFrequency / 100uL);
		}

		/// <summary>
		/// True for the lowest digital band, 100 to 35000 symbols/s, which
		/// Set_Digital_Demodulation_RBW programs with a symbol-rate-derived DDS increment. It reads
		/// SymbolRate alone, not DemodulationMode.
		/// </summary>
		public static bool FrequencyOfDigitalDemodulationIsCenterFrequency(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (_DORMEVANDongle.VSA2017Para.SymbolRate <= SymbolRateOfDigitalDemodulation[2] && _DORMEVANDongle.VSA2017Para.SymbolRate >= SymbolRateOfDigitalDemodulation[3])
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks VBW up at row VBWIndex and column _tableIndex − 7, so only 7 and 8 stay inside the
		/// two-column table; row 2 with index 8 gives 18750 Hz.
		/// </summary>
		public static void Set_VBW(ref DORMEVANDongleInfo _DORMEVANDongle, byte _tableIndex)
		{
			_DORMEVANDongle.VSA2017Para.ptlVBWTableIndex = _tableIndex;
			_DORMEVANDongle.VSA2017Para.VBW = VBW[_DORMEVANDongle.VSA2017Para.VBWIndex, _DORMEVANDongle.VSA2017Para.ptlVBWTableIndex - VBWTableIndexOffset];
		}

		/// <summary>
		/// Sets VBW only in PLL mode, choosing the row from the loaded RBW, so it must run after
		/// the RBW load. Rows: 10 MHz or 1 MHz → 0, 500 kHz → 1, 300 or 200 kHz → 2, 100 kHz → 3,
		/// 50 kHz → 4, smaller → 5. Auto VBW takes the first column; otherwise the stored
		/// ptlVBWTableIndex is reused. RBW 200 kHz with auto gives 37500 Hz.
		/// </summary>
		public static void Set_VBW(ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
			{
				if (_DORMEVANDongle.VSA2017Para.RBW == PLLRBW[9] || _DORMEVANDongle.VSA2017Para.RBW == PLLRBW[8])
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 0;
				}
				else if (_DORMEVANDongle.VSA2017Para.RBW == PLLRBW[7])
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 1;
				}
				else if (_DORMEVANDongle.VSA2017Para.RBW == PLLRBW[6] || _DORMEVANDongle.VSA2017Para.RBW == PLLRBW[5])
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 2;
				}
				else if (_DORMEVANDongle.VSA2017Para.RBW == PLLRBW[4])
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 3;
				}
				else if (_DORMEVANDongle.VSA2017Para.RBW == PLLRBW[3])
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 4;
				}
				else
				{
					_DORMEVANDongle.VSA2017Para.VBWIndex = 5;
				}
				if (_DORMEVANDongle.VSA2017Para.AutoVBW)
				{
					_DORMEVANDongle.VSA2017Para.ptlVBWTableIndex = AutoVBWTableIndex[_DORMEVANDongle.VSA2017Para.VBWIndex];
				}
				Set_VBW(ref _DORMEVANDongle, _DORMEVANDongle.VSA2017Para.ptlVBWTableIndex);
			}
		}

		/// <summary>
		/// Linear in the window parameter: window 5 returns the center RBW unchanged and window 1
		/// returns a fifth of it, so 10000 becomes 2000.
		/// </summary>
		public static double Get_RBW_Of_FFT(uint _CenterRBWOfFFT, double _RBWWindowParameterOfFFT)
		{
			return Convert.ToDouble(_CenterRBWOfFFT) * _RBWWindowParameterOfFFT / DefaultRBWWindowParameterOfFFT;
		}

		/// <summary>
		/// Entry i uses window i + 1, so for center 10000 the ten slots run 2000, 4000, … 20000.
		/// </summary>
		private static double[] Get_RBW_Array_Of_FFT(uint _CenterRBWOfFFT)
		{
			double[] rbwArray = new double[FFTRBW.Length];
			for (int i = rbwArray.GetLowerBound(0); i < rbwArray.GetLength(0); i++)
			{
				rbwArray[i] = Get_RBW_Of_FFT(_CenterRBWOfFFT, i + 1);
			}
			return rbwArray;
		}

		/// <summary>
		/// Splits a requested level into a VGC table entry and attenuator steps of 0.25 dB. Outside
		/// LowBand the level is clamped to −70…30 dB, and its 10 dB band sets the VGC entry, from
		/// 206 at −70 down to 201. The offset into that band, in quarter dB, becomes ptlAttn; −45
		/// lies in [−50, −40), giving offset 5, VGC 204 and attenuation 20. At 0 dB and above the
		/// pin flag is set, and the offset can reach 30 (attenuation 120).
		/// </summary>
		public static void Set_Amplitude(ref DORMEVANDongleInfo _DORMEVANDongle, double _Amplitude)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) != DongleWorkingMode.LowBand)
			{
				if (_Amplitude > AmplitudeOfPLLOrFFT[AmplitudeOfPLLOrFFT.Length - 1])
				{
					_Amplitude = AmplitudeOfPLLOrFFT[AmplitudeOfPLLOrFFT.Length - 1];
				}
				else if (_Amplitude < AmplitudeOfPLLOrFFT[0])
				{
					_Amplitude = AmplitudeOfPLLOrFFT[0];
				}
				// Stored value is rounded to the nearest 0.25 dB, while the band choice below uses
				// the unrounded clamped level.
				_DORMEVANDongle.VSA2017Para.Amplitude = Math.Round(_Amplitude * 4.0) / 4.0;
				_DORMEVANDongle.VSA2017Para.ptlSetAmplitudePin = false;
				if (_Amplitude < AmplitudeOfPLLOrFFT[1])
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[0];
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset + 5);
				}
				else if (_Amplitude < AmplitudeOfPLLOrFFT[2])
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[1];
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset + 4);
				}
				else if (_Amplitude < AmplitudeOfPLLOrFFT[3])
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[2];
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset + 3);
				}
				else if (_Amplitude < AmplitudeOfPLLOrFFT[4])
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[3];
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset + 2);
				}
				else if (_Amplitude < AmplitudeOfPLLOrFFT[5])
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[4];
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset + 1);
				}
				else
				{
					_Amplitude -= AmplitudeOfPLLOrFFT[5];
					_DORMEVANDongle.VSA2017Para.ptlSetAmplitudePin = true;
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(VGCTableOffset);
				}
				_Amplitude = Math.Round(_Amplitude * 4.0);
				_DORMEVANDongle.VSA2017Para.ptlAttn = Convert.ToByte(_Amplitude);
			}
			else
			{
				// In LowBand the pin is always set and the level is clamped to −50…30 dB. Below 0
				// dB the depth in quarter dB goes to the VGC field with attenuation 0, so −12.5
				// gives 50. At or above 0 dB the level goes to ptlAttn with VGC 0, so 12 gives 48.
				_DORMEVANDongle.VSA2017Para.ptlSetAmplitudePin = true;
				if (_Amplitude > AmplitudeOfLowBand[AmplitudeOfLowBand.Length - 1])
				{
					_Amplitude = AmplitudeOfLowBand[AmplitudeOfLowBand.Length - 1];
				}
				else if (_Amplitude < AmplitudeOfLowBand[0])
				{
					_Amplitude = AmplitudeOfLowBand[0];
				}
				_DORMEVANDongle.VSA2017Para.Amplitude = Math.Round(_Amplitude * 4.0) / 4.0;
				if (_Amplitude < AmplitudeOfLowBand[1])
				{
					_Amplitude = Math.Round((AmplitudeOfLowBand[1] - _Amplitude) * 4.0);
					_DORMEVANDongle.VSA2017Para.ptlAttn = 0;
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = Convert.ToByte(_Amplitude);
				}
				else
				{
					_Amplitude = Math.Round((_Amplitude - AmplitudeOfLowBand[1]) * 4.0);
					_DORMEVANDongle.VSA2017Para.ptlVGCPara = 0;
					_DORMEVANDongle.VSA2017Para.ptlAttn = Convert.ToByte(_Amplitude);
				}
			}
			// The unit offset is recomputed from the unit index and antenna factor on every
			// amplitude change.
			_DORMEVANDongle.VSA2017Para.AdditionalValueForUnit = UnitConversion.Amplitude_Unit_Conversion(_DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex, _DORMEVANDongle.VSA2017Para.AntennaFactor);
		}

		/// <summary>
		/// Passes factor and gain by ref to UnitConversion.Calculate_Antenna_Parameter with the
		/// current CenterFrequency, then stores the resulting factor and recomputes the unit
		/// offset.
		/// </summary>
		public static void Set_AntennaFactor(ref double _AntennaFactor, ref double _AntennaGain, ref DORMEVANDongleInfo _DORMEVANDongle)
		{
			UnitConversion.Calculate_Antenna_Parameter(ref _AntennaFactor, ref _AntennaGain, _DORMEVANDongle.VSA2017Para.CenterFrequency);
			_DORMEVANDongle.VSA2017Para.AntennaFactor = _AntennaFactor;
			_DORMEVANDongle.VSA2017Para.AdditionalValueForUnit = UnitConversion.Amplitude_Unit_Conversion(_DORMEVANDongle.VSA2017Para.AmplitudeUnitIndex, _DORMEVANDongle.VSA2017Para.AntennaFactor);
		}

		/// <summary>
		/// Per-point time is ptlMainPeriod / 90 in integer steps. PLL mode, and any mode word with
		/// detector bits, multiply it by ptlTxPoints; other modes report one period. For PLL index
		/// 5, 108000 / 90 = 1200, times 501 points gives 601200.
		/// </summary>
		public static ulong Get_Sweep_Time(DORMEVANDongleInfo _DORMEVANDongle)
		{
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
			{
				return Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.ptlMainPeriod / 90u) * _DORMEVANDongle.VSA2017Para.ptlTxPoints;
			}
			if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x7000) != 0)
			{
				return Convert.ToUInt64(_DORMEVANDongle.VSA2017Para.ptlMainPeriod / 90u) * _DORMEVANDongle.VSA2017Para.ptlTxPoints;
			}
			return _DORMEVANDongle.VSA2017Para.ptlMainPeriod / 90u;
		}

		/// <summary>
		/// Scales ptlSampleBufferSize by _Coefficient, rounds it to the nearest multiple of
		/// ptlCICDelayCount, and caps it at 4400 brought to a multiple of the delay count the same
		/// way. For example, 320 × 1.5 with delay 4 gives 480 / 4 = 120, so 480; the cap for delay
		/// 4 is 4400.
		/// </summary>
		public static ushort Get_Sample_Buffer_Size(DORMEVANDongleInfo _DORMEVANDongle, double _Coefficient)
		{
			ushort bufferSize = Convert.ToUInt16(Convert.ToUInt16((double)_DORMEVANDongle.VSA2017Para.ptlSampleBufferSize * _Coefficient / _DORMEVANDongle.VSA2017Para.ptlCICDelayCount) * _DORMEVANDongle.VSA2017Para.ptlCICDelayCount);
			ushort maxBufferSize = Convert.ToUInt16(Convert.ToUInt16(SampleBufferSizeMaxValue / _DORMEVANDongle.VSA2017Para.ptlCICDelayCount) * _DORMEVANDongle.VSA2017Para.ptlCICDelayCount);
			if (bufferSize > maxBufferSize)
			{
				return maxBufferSize;
			}
			return bufferSize;
		}

		/// <summary>
		/// Inverse of Get_Sweep_Time: 601200 over 501 points, times 90, gives 108000.
		/// Convert.ToUInt32 throws on negative, NaN or out-of-range values, such as a sweep time
		/// divided by zero points. The catch turns those into MainPeriodMaxValue, which is also the
		/// explicit clamp.
		/// </summary>
		public static uint Get_Main_Period(DORMEVANDongleInfo _DORMEVANDongle, double _SweepTime)
		{
			try
			{
				uint mainPeriod = 0u;
				if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.PLL)
				{
					mainPeriod = Convert.ToUInt32(_SweepTime / _DORMEVANDongle.VSA2017Para.ptlTxPoints * 90.0);
				}
				else if ((_DORMEVANDongle.VSA2017Para.ptlMode & 0x7000) != 0)
				{
					mainPeriod = Convert.ToUInt32(_SweepTime / _DORMEVANDongle.VSA2017Para.ptlTxPoints * 90.0);
				}
				else
				{
					mainPeriod = Convert.ToUInt32(_SweepTime * 90.0);
				}
				if (mainPeriod > MainPeriodMaxValue)
				{
					mainPeriod = MainPeriodMaxValue;
				}
				return mainPeriod;
			}
			catch
			{
				return MainPeriodMaxValue;
			}
		}

		/// <summary>
		/// FFT mode reports 461 of the 1024 computed points; other modes return ptlTxPoints.
		/// </summary>
		public static ushort Get_Points(DORMEVANDongleInfo _DORMEVANDongle)
		{
			ushort result = _DORMEVANDongle.VSA2017Para.ptlTxPoints;
			if (Get_Dongle_Working_Mode(_DORMEVANDongle) == DongleWorkingMode.FFT)
			{
				result = FFTDisplayPoints;
			}
			return result;
		}

		/// <summary>
		/// Puts the divider minus one into bits 5–7 and always sets bit 0: divider 1 gives 1, 2
		/// gives 33, 8 gives 225.
		/// </summary>
		public static byte Get_XTAL_Divider_Register_Value(byte _DividerValue)
		{
			return Convert.ToByte(1 | ((byte)(_DividerValue - 1) << 5));
		}

		/// <summary>
		/// 20 MHz divided by the divider, shown with up to two decimals; divider 3 gives 6.67MHz.
		/// </summary>
		public static string Get_XTAL_Divider_Setting_Description(byte _dividerValue)
		{
			return (XTALFrequencyMHz / (double)(int)_dividerValue).ToString("0.##") + "MHz";
		}

		/// <summary>
		/// Tries dividers 1 to 8 for one whose register value equals the stored register; with no
		/// match the result is an empty string.
		/// </summary>
		public static string Get_XTAL_Divider_Setting_Description(DORMEVANDongleInfo _DORMEVANDongle)
		{
			for (byte divider = XTALDividerValue[0]; divider <= XTALDividerValue[1]; divider = (byte)(divider + 1))
			{
				if (Get_XTAL_Divider_Register_Value(divider) == _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister)
				{
					return Get_XTAL_Divider_Setting_Description(divider);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Same search, returning the divider's position counted from 0: register 33 gives 1, and
		/// no match gives −1.
		/// </summary>
		public static int Get_XTAL_Divider_Setting_Index(DORMEVANDongleInfo _DORMEVANDongle)
		{
			for (byte divider = XTALDividerValue[0]; divider <= XTALDividerValue[1]; divider = (byte)(divider + 1))
			{
				if (Get_XTAL_Divider_Register_Value(divider) == _DORMEVANDongle.VSA2017Para.ptlMax2112XTALDividerRegister)
				{
					return divider - XTALDividerValue[0];
				}
			}
			return -1;
		}

		/// <summary>
		/// Linear map from register value to kHz: 12 gives 4000kHz, the default 16 gives 5160kHz
		/// and 137 gives 40250kHz.
		/// </summary>
		public static string Get_Lowpass_Filter_Bandwidth(byte _LowpassFilterValue)
		{
			return Convert.ToString(4000 + (_LowpassFilterValue - 12) * 290) + "kHz";
		}

		/// <summary>
		/// One string per register value from 12 to 137, so entry i belongs to value i + 12.
		/// </summary>
		public static string[] Get_Lowpass_Filter_Bandwidth_Array()
		{
			string[] bandwidths = new string[Max2112LPFMaxValue - Max2112LPFMinValue + 1];
			int position = 0;
			for (byte filterValue = Max2112LPFMinValue; filterValue <= Max2112LPFMaxValue; filterValue = (byte)(filterValue + 1))
			{
				bandwidths[position++] = Get_Lowpass_Filter_Bandwidth(filterValue);
			}
			return bandwidths;
		}

		/// <summary>
		/// Drops only a leading underscore, so _8PSK reads 8PSK; every other name is returned as
		/// the enum name.
		/// </summary>
		public static string Return_Demodulation_Name(DemodulationMode _DemodulationMode)
		{
			string name = Convert.ToString(_DemodulationMode);
			if (name.IndexOf('_') == 0)
			{
				name = name.Substring(1);
			}
			return name;
		}

		/// <summary>
		/// Time per division from symbol rate, 1e6 / rate / _Div; rate 100000 with _Div 10 gives
		/// 1.0.
		/// </summary>
		public static double Get_MsDiv_Value(ulong _SymbolRate, uint _Div)
		{
			return 1.0 / Convert.ToDouble(_SymbolRate) / (double)_Div * 1000000.0;
		}

		/// <summary>
		/// Inverse of Get_MsDiv_Value: 1.0 with _Div 10 gives 100000, and Convert.ToUInt64 rounds
		/// to the nearest whole rate.
		/// </summary>
		public static ulong Get_SymbolRate_Value(double _MsDiv, uint _Div)
		{
			return Convert.ToUInt64(1.0 / (_MsDiv / 1000000.0 * (double)_Div));
		}
	}
}
