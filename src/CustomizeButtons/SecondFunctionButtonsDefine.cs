/*
 * Builds a static catalogue of second-function controls, grouped into arrays. Each entry pairs a
 * label with a control kind from SecondFunctionButtonInfo.Function, a unit from
 * SecondFunctionButtonInfo.Unit and an integer ID. Each group's IDs come from one const base plus
 * an offset. The base puts one byte in bits 16–23 and another in bits 8–15, and the offset fills
 * the low byte. In every array, the entry at index i has ID base + i, so either one can be
 * computed from the other. The type's static initializer fills the arrays once from the const
 * bases. No method exists, so callers just read the fields and no call order is needed.
 */
using System;
using System.Linq;

//2nd function file
namespace CustomizeButtons
{
    /// <summary>
    /// Holds only constants and static fields, so every member is reached through the type name.
    /// The class is not declared static, so the compiler still supplies a parameterless
    /// constructor, but an instance would carry no data of its own. Being internal, these tables
    /// are visible only inside the same assembly.
    /// </summary>
    internal class SecondFunctionButtonsDefine
    {
        /// <summary>
        /// Fixed at 15. The arrays below hold 1 to 13 entries each, and
        /// SADemodulationSecondFunctionButtons is the largest with 13, so none has more entries
        /// than this count. As a const, its value is compiled directly into every expression that
        /// reads it.
        /// </summary>
        public const int SecondFunctionButtonsAmount = 15;

        /// <summary>
        /// Evaluates to 0x800000, since 0x80 shifted left by 16 is 0x800000 and a zero middle byte
        /// adds nothing. Every base here shifts its high byte by only 16, so even the largest high
        /// byte, 0x93, gives 0x930000, far below int.MaxValue, and every ID stays positive.
        /// </summary>
        public const int SAModeSecondFunctionButtonsBaseID = (0x80 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x800100. It has the same high byte as the SA and Scope mode bases and
        /// differs only in the middle byte, so the three mode tables stay apart while every offset
        /// stays below 0x100.
        /// </summary>
        public const int SGModeSecondFunctionButtonsBaseID = (0x80 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x800200, the third middle-byte value under high byte 0x80;
        /// ScopeModeSecondFunctionButtons spans 0x800200–0x800205.
        /// </summary>
        public const int ScopeModeSecondFunctionButtonsBaseID = (0x80 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x840000. The frequency bases repeat the mode bases' middle bytes 0x00,
        /// 0x01 and 0x02 under high byte 0x84, which is four above the mode group's 0x80.
        /// </summary>
        public const int SAFrequencySecondFunctionButtonsBaseID = (0x84 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x840100; SGFrequencySecondFunctionButtons uses offsets 0x00–0x06 on it.
        /// </summary>
        public const int SGFrequencySecondFunctionButtonsBaseID = (0x84 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x840200, and only offset zero is used on it.
        /// </summary>
        public const int ScopeFrequencySecondFunctionButtonsBaseID = (0x84 << 16) | (0x02 << 8);
        /// <summary>
        /// Both bytes are zero here, so the IDs in DORMEVAN2012FrequencySecondFunctionButtons are just
        /// their offsets, 0x00 to 0x02.
        /// </summary>
        public const int DORMEVAN2012FrequencySecondFunctionButtonsBaseID = (0x00 << 16) | (0x00 << 8);

        /// <summary>
        /// Evaluates to 0x000100, which is 256, so VSA2017FrequencySecondFunctionButtons gets IDs
        /// 256 and 257 and does not overlap the DORMEVAN2012 frequency IDs 0–2 just above.
        /// </summary>
        public const int VSA2017FrequencySecondFunctionButtonsBaseID = (0x00 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x880000. The high byte 0x88 is shared with ScopeSpan (0x880200) and
        /// SGAmplitude (0x880100), and the middle byte alone keeps these three tables apart.
        /// </summary>
        public const int SASpanSecondFunctionButtonsBaseID = (0x88 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x880200; its table uses only offsets 0x00 and 0x01.
        /// </summary>
        public const int ScopeSpanSecondFunctionButtonsBaseID = (0x88 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x040000. The DORMEVAN2012 and VSA2017 bases step their high byte by four
        /// (0x00, 0x04, 0x08, 0x0C) and use middle bytes 0x00 and 0x01 in turn.
        /// </summary>
        public const int DORMEVAN2012SpanSecondFunctionButtonsBaseID = (0x04 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x040100, one middle-byte step above the DORMEVAN2012 span base.
        /// </summary>
        public const int VSA2017SpanSecondFunctionButtonsBaseID = (0x04 << 16) | (0x01 << 8);

        /// <summary>
        /// Evaluates to 0x8C0100. High byte 0x8C is shared with the SA amplitude base (0x8C0000)
        /// and the Scope amplitude base (0x8C0200), so the middle byte 0x01 is what keeps the pulse
        /// IDs separate.
        /// </summary>
        public const int SGPulseSecondFunctionButtonsBaseID = (0x8C << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x8C0000; SAAmplitudeSecondFunctionButtons uses offsets 0x00–0x03 on it.
        /// </summary>
        public const int SAAmplitudeSecondFunctionButtonsBaseID = (0x8C << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x880100. It uses the span group's high byte 0x88 rather than the 0x8C used
        /// by the other amplitude bases, so its IDs sit between SASpan's 0x880000 and ScopeSpan's
        /// 0x880200.
        /// </summary>
        public const int SGAmplitudeSecondFunctionButtonsBaseID = (0x88 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x8C0200, with only offset zero used.
        /// </summary>
        public const int ScopeAmplitudeSecondFunctionButtonsBaseID = (0x8C << 16) | (0x02 << 8);

        /// <summary>
        /// Evaluates to 0x080000; DORMEVAN2012AmplitudeSecondFunctionButtons spans
        /// 0x080000–0x080004.
        /// </summary>
        public const int DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID = (0x08 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x080100; its five entries end at 0x080104.
        /// </summary>
        public const int VSA2017AmplitudeSecondFunctionButtonsBaseID = (0x08 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x900100. The next two bases step the high byte by one (0x91, 0x92) and
        /// keep middle byte 0x01.
        /// </summary>
        public const int SGHoppingSecondFunctionButtonsBaseID = (0x90 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x910100, holding a single Switch entry.
        /// </summary>
        public const int SGPulseGenSecondFunctionButtonsBaseID = (0x91 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x920100. High byte 0x92 also appears in
        /// AWGConstSecondFunctionButtonsBaseID (0x920000), which differs only in the middle byte.
        /// </summary>
        public const int AuxSecondFunctionButtonsBaseID = (0x92 << 16) | (0x01 << 8);

        /// <summary>
        /// Evaluates to 0x900000; SAResolutionBandWidthSecondFunctionButtons uses offsets
        /// 0x00–0x03.
        /// </summary>
        public const int SAResolutionBandWidthSecondFunctionButtonsBaseID = (0x90 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x900200, one middle-byte step away from the SGHopping base 0x900100.
        /// </summary>
        public const int ScopeResolutionBandWidthSecondFunctionButtonsBaseID = (0x90 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x0C0000, holding a single ComboBox entry.
        /// </summary>
        public const int DORMEVAN2012ResolutionBandWidthSecondFunctionButtonsBaseID = (0x0C << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x0C0100, the PLL resolution-bandwidth base.
        /// </summary>
        public const int VSA2017PLLResolutionBandWidthSecondFunctionButtonsBaseID = (0x0C << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x0C1100. The middle byte 0x11 puts it 0x1000 (4096) above the PLL base
        /// 0x0C0100, so the two tables, which have identical labels, can only be told apart by ID.
        /// </summary>
        public const int VSA2017FFTResolutionBandWidthSecondFunctionButtonsBaseID = (0x0C << 16) | (0x11 << 8);
        /// <summary>
        /// Evaluates to 0x100100. High byte 0x10 continues the four-step sequence 0x00, 0x04, 0x08,
        /// 0x0C.
        /// </summary>
        public const int VSA2017VideoBandWidthSecondFunctionButtonsBaseID = (0x10 << 16) | (0x01 << 8);

        /// <summary>
        /// Evaluates to 0x810000. The DORMEVAN2012 and VSA2017 sweep-time bases below are 0x010000 and
        /// 0x010100.
        /// </summary>
        public const int SASweepTimeSecondFunctionButtonsBaseID = (0x81 << 16) | (0x00 << 8);
        /// <summary>
        /// Its table uses offsets 0x00 and 0x01, giving IDs 0x010000 and 0x010001.
        /// </summary>
        public const int DORMEVAN2012SweepTimeSecondFunctionButtonsBaseID = (0x01 << 16) | (0x00 << 8);
        /// <summary>
        /// Its table has one TextBox at offset zero.
        /// </summary>
        public const int VSA2017SweepTimeSecondFunctionButtonsBaseID = (0x01 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x900000. SADemodulationSecondFunctionButtons is the largest table and runs
        /// to offset 0x0C, so its IDs span 0x900000–0x90000C.
        /// </summary>
        public const int SADemodulationSecondFunctionButtonsBaseID = (0x90 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x050200. It has the same high byte as
        /// VSA2017DetectorTypeSecondFunctionButtonsBaseID (0x050100) and differs only in the middle
        /// byte.
        /// </summary>
        public const int TimeBaseSecondFunctionButtonsBaseID = (0x05 << 16) | (0x02 << 8);

        /// <summary>
        /// Evaluates to 0x090200. Marker (0x090F00) and Peak (0x091F00) share high byte 0x09 and
        /// use different middle bytes.
        /// </summary>
        public const int VoltsDivSecondFunctionButtonsBaseID = (0x09 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x0D0200. DeltaMarker (0x0DFF00) shares this high byte.
        /// </summary>
        public const int ScopePositionSecondFunctionButtonsBaseID = (0x0D << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x110200. ChannelPower (0x11FF00) shares this high byte.
        /// </summary>
        public const int ScopePositionRangeSecondFunctionButtonsBaseID = (0x11 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x120200. ClockSelection (0x120100) shares high byte 0x12 and differs only
        /// in the middle byte.
        /// </summary>
        public const int ScopeTriggerSecondFunctionButtonsBaseID = (0x12 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x130200. The three VSA2017 setup and axis bases also use high byte 0x13,
        /// with middle bytes 0x01, 0x11 and 0x21.
        /// </summary>
        public const int ScopeProbeSecondFunctionButtonsBaseID = (0x13 << 16) | (0x02 << 8);

        /// <summary>
        /// Evaluates to 0x850200. Despite the SA prefix, its middle byte is 0x02, not the 0x00 used
        /// by most SA-prefixed bases.
        /// </summary>
        public const int SAFreqTimeSecondFunctionButtonsBaseID = (0x85 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x050100; its five Switch entries run to 0x050104.
        /// </summary>
        public const int VSA2017DetectorTypeSecondFunctionButtonsBaseID = (0x05 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x090F00. Middle byte 0x0F separates it from VoltsDiv (0x090200) and Peak
        /// (0x091F00).
        /// </summary>
        public const int MarkerSecondFunctionButtonsBaseID = (0x09 << 16) | (0x0F << 8);
        /// <summary>
        /// Evaluates to 0x091F00, which is 0x1000 above the Marker base.
        /// </summary>
        public const int PeakSecondFunctionButtonsBaseID = (0x09 << 16) | (0x1F << 8);
        /// <summary>
        /// Evaluates to 0x0DFF00. The bases for delta marker, channel power, reference line, limit
        /// line and occupied bandwidth all use middle byte 0xFF.
        /// </summary>
        public const int DeltaMarkerSecondFunctionButtonsBaseID = (0x0D << 16) | (0xFF << 8);
        /// <summary>
        /// Evaluates to 0x11FF00; its table uses offsets 0x00–0x04.
        /// </summary>
        public const int ChannelPowerSecondFunctionButtonsBaseID = (0x11 << 16) | (0xFF << 8);

        /// <summary>
        /// Evaluates to 0x02FF00.
        /// </summary>
        public const int ReferenceLineSecondFunctionButtonsBaseID = (0x02 << 16) | (0xFF << 8);
        /// <summary>
        /// Evaluates to 0x06FF00. Its nine entries reach 0x06FF08, well inside the low byte.
        /// </summary>
        public const int LimitLineSecondFunctionButtonsBaseID = (0x06 << 16) | (0xFF << 8);

        /// <summary>
        /// Evaluates to 0x030100. Each VSA2017 demodulation base here has an SA counterpart whose
        /// high byte differs only by 0x80: 0x03/0x83, 0x07/0x87 and 0x0B/0x8B.
        /// </summary>
        public const int VSA2017AnalogDemodulationSecondFunctionButtonsBaseID = (0x03 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x830100. It has the same high byte as AWGSendIQ (0x830000) and Record
        /// (0x83FF00) but a different middle byte from each.
        /// </summary>
        public const int SAAnalogDemodulationSecondFunctionButtonsBaseID = (0x83 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x070100.
        /// </summary>
        public const int VSA2017DigitalDemodulationSecondFunctionButtonsBaseID = (0x07 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x870100; its twelve entries end at 0x87010B.
        /// </summary>
        public const int SADigitalDemodulationSecondFunctionButtonsBaseID = (0x87 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x0B0100.
        /// </summary>
        public const int VSA2017PhaseDemodulationSecondFunctionButtonsBaseID = (0x0B << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x8B0100; its eleven entries end at 0x8B010A.
        /// </summary>
        public const int SAPhaseDemodulationSecondFunctionButtonsBaseID = (0x8B << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x0F0100, holding a single Switch.
        /// </summary>
        public const int VSA2017TriggerSecondFunctionButtonsBaseID = (0x0F << 16) | (0x01 << 8);

        /// <summary>
        /// Evaluates to 0x130100. The digital setup and set-axis bases follow at steps of 0x1000
        /// (0x131100, 0x132100), leaving each table 4096 ID slots.
        /// </summary>
        public const int VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID = (0x13 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x131100.
        /// </summary>
        public const int VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID = (0x13 << 16) | (0x11 << 8);
        /// <summary>
        /// Evaluates to 0x132100.
        /// </summary>
        public const int VSA2017SetAxisSecondFunctionButtonsBaseID = (0x13 << 16) | (0x21 << 8);
        /// <summary>
        /// Evaluates to 0x0E0100.
        /// </summary>
        public const int IQSelectionSecondFunctionButtonsBaseID = (0x0E << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x120100.
        /// </summary>
        public const int ClockSelectionSecondFunctionButtonsBaseID = (0x12 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x0AFF00.
        /// </summary>
        public const int OccupiedBandwidthSecondFunctionButtonsBaseID = (0x0A << 16) | (0xFF << 8);
        /// <summary>
        /// Evaluates to 0x930000. This is the largest high byte in the class.
        /// </summary>
        public const int SAATESecondFunctionButtonsBaseID = (0x93 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x142100. It is the only base with high byte 0x14, and its middle byte 0x21
        /// matches the set-axis base's.
        /// </summary>
        public const int SGATESecondFunctionButtonsBaseID = (0x14 << 16) | (0x21 << 8);

        /// <summary>
        /// Evaluates to 0x820000. The five AWG setting bases step their high byte by four (0x82,
        /// 0x86, 0x8A, 0x8E, 0x92) with a zero middle byte.
        /// </summary>
        public const int AWGFreqSecondFunctionButtonsBaseID = (0x82 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x860000.
        /// </summary>
        public const int AWGChannelSecondFunctionButtonsBaseID = (0x86 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x8A0000.
        /// </summary>
        public const int AWGGainSecondFunctionButtonsBaseID = (0x8A << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x8E0000.
        /// </summary>
        public const int AWGOffsetSecondFunctionButtonsBaseID = (0x8E << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x920000.
        /// </summary>
        public const int AWGConstSecondFunctionButtonsBaseID = (0x92 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x830000. This breaks the four-step AWG sequence and sits under high byte
        /// 0x83.
        /// </summary>
        public const int AWGSendIQSecondFunctionButtonsBaseID = (0x83 << 16) | (0x00 << 8);

        /// <summary>
        /// Evaluates to 0x80FF00. It has the same high byte as the mode bases, and middle byte 0xFF
        /// keeps it clear of their 0x00–0x02.
        /// </summary>
        public const int PresetSecondFunctionButtonsBaseID = (0x80 << 16) | (0xFF << 8);
        /// <summary>
        /// Evaluates to 0x81FF00, sharing high byte 0x81 with SASweepTime (0x810000).
        /// </summary>
        public const int SaveConfigSecondFunctionButtonsBaseID = (0x81 << 16) | (0xFF << 8);
        /// <summary>
        /// Evaluates to 0x83FF00.
        /// </summary>
        public const int RecordSecondFunctionButtonsBaseID = (0x83 << 16) | (0xFF << 8);

        /// <summary>
        /// Evaluates to 0x850000; its table holds one ComboBox at that ID.
        /// </summary>
        public const int GeneralSettingsOfDORMEVAN2012SecondFunctionButtonsBaseID = (0x85 << 16) | (0x00 << 8);
        /// <summary>
        /// Evaluates to 0x850100; its four entries run to 0x850103.
        /// </summary>
        public const int GeneralSettingsOfVSA2017SecondFunctionButtonsBaseID = (0x85 << 16) | (0x01 << 8);
        /// <summary>
        /// Evaluates to 0x850200.
        /// </summary>
        public const int SystemSecondFunctionButtonsBaseID = (0x85 << 16) | (0x02 << 8);
        /// <summary>
        /// Evaluates to 0x850000; its five entries run to 0x850004.
        /// </summary>
        public const int DORMEVAN2012AdapterSecondFunctionButtonsBaseID = (0x85 << 16) | (0x00 << 8);

        /// <summary>
        /// Nine Button entries, all Unit.Null, at offsets 0x00–0x08, so their IDs run from 0x800000
        /// to 0x800008. The last offset is written 0x8 rather than 0x08, which is the same value.
        /// Inserting an entry mid-array and renumbering the later offsets would change every later
        /// ID.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAModeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("FFT freq sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Linear freq Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("HB Log freq Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("LB Log freq Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Hopping freq Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("STFT Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Analog Demod", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Digital Demod", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Scope Mode", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAModeSecondFunctionButtonsBaseID+0x8)
        };

        /// <summary>
        /// Ten Button entries with Unit.Null at 0x800100–0x800109. The "I&amp;Q Modulation" label
        /// keeps a literal ampersand in the string.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGModeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Single Freq", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Sweeping Freq", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Freq Hopping", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Pulse Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Ampl Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("I&Q Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("FM Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("AM Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("FSK Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("Chirp Modulation", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGModeSecondFunctionButtonsBaseID+0x09)
        };

        /// <summary>
        /// Six Unit.Null Buttons at 0x800200–0x800205. Its "Zero Span" label also appears in the
        /// VSA2017 span and SA analog demodulation tables with different kinds and IDs.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeModeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("FFT", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Sweep", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Zero Span", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Demod", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Low Low Band", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("DC Mode", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeModeSecondFunctionButtonsBaseID+0x05)
        };

        /// <summary>
        /// Three TextBox entries with Unit.Frequency at offsets 0x00–0x02, followed by a "Send"
        /// Button at 0x840003.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAFrequencySecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Center Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAFrequencySecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Start Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAFrequencySecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Stop Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAFrequencySecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Send", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAFrequencySecondFunctionButtonsBaseID+0x03)
        };

        /// <summary>
        /// Entries 0x840100–0x840102 are frequency TextBoxes. "Scan Points" at 0x840103 is a
        /// TextBox with Unit.Null. The two sweep Buttons come next, and "Send" ends the table at
        /// 0x840106.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGFrequencySecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Start Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SGFrequencySecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Stop Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SGFrequencySecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Step Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SGFrequencySecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Scan Points", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SGFrequencySecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Log Sweeping", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGFrequencySecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Linear Sweeping", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGFrequencySecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Send", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGFrequencySecondFunctionButtonsBaseID+0x06)
        };

        /// <summary>
        /// One frequency TextBox at 0x840200; the offset is written 0x0, which is the same as 0x00.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeFrequencySecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Center Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, ScopeFrequencySecondFunctionButtonsBaseID+0x0),
        };

        /// <summary>
        /// Holds the same three labels, kinds and units as the first three SA frequency entries, in
        /// the same order, but has no "Send" entry.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012FrequencySecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Center Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, DORMEVAN2012FrequencySecondFunctionButtonsBaseID+0x0),
            new SecondFunctionButtonInfo("Start Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, DORMEVAN2012FrequencySecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Stop Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, DORMEVAN2012FrequencySecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// Two frequency TextBoxes, "Center Freq" at 0x000100 and "Start Freq" at 0x000101; there
        /// is no "Stop Freq" entry.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017FrequencySecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Center Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017FrequencySecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Start Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017FrequencySecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// Four entries of three kinds: a Button at 0x880000, a frequency TextBox at 0x880001, a
        /// Button at 0x880002 and a ComboBox at 0x880003.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SASpanSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Span Range", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SASpanSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Span", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SASpanSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Full Span", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SASpanSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Move Spurs", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SASpanSecondFunctionButtonsBaseID+0x03)
        };

        /// <summary>
        /// Repeats the first two SA span entries in the same order and with the same kinds and
        /// units, at 0x880200–0x880201.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeSpanSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Span Range", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeSpanSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Span", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, ScopeSpanSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// One frequency TextBox labelled "Span" at 0x040000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012SpanSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Span", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, DORMEVAN2012SpanSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// A frequency TextBox, a Switch labelled "Span With" and two Buttons, at
        /// 0x040100–0x040103.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017SpanSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Span", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017SpanSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Span With", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017SpanSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Full Span", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017SpanSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Zero Span", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017SpanSecondFunctionButtonsBaseID+0x03),
        };

        /// <summary>
        /// Three TextBoxes with Unit.Time (0x8C0100–0x8C0102) and "Pulse Number" as a Unit.Null
        /// TextBox at 0x8C0103. The "Send" Button ends the table at 0x8C0104.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGPulseSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Pulse Period", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SGPulseSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Pulse Width", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SGPulseSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Pulse Delay", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SGPulseSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Pulse Number", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SGPulseSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Send", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGPulseSecondFunctionButtonsBaseID+0x04)
        };

        /// <summary>
        /// A TextBox with Unit.Amplitude, a ComboBox labelled "Unit" that carries Unit.Null, then
        /// TextBoxes with Unit.AntennaFactor and Unit.AntennaGain, at 0x8C0000–0x8C0003.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAAmplitudeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Amplitude", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Amplitude, SAAmplitudeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Unit", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAAmplitudeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Ant Factor", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaFactor, SAAmplitudeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Ant Gain", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaGain, SAAmplitudeSecondFunctionButtonsBaseID+0x03),
        };

        /// <summary>
        /// Three TextBoxes with Unit.Amplitude, a Unit.Null "Scan Points" TextBox, a "Unit"
        /// ComboBox and a "Send" Button, with IDs 0x880100–0x880105.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGAmplitudeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Start Level", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Amplitude, SGAmplitudeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Stop Level", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Amplitude, SGAmplitudeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Step Level", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Amplitude, SGAmplitudeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Scan Points", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SGAmplitudeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Unit", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SGAmplitudeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Send", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGAmplitudeSecondFunctionButtonsBaseID+0x05),
        };

        /// <summary>
        /// A single TextBox labelled "Amplitude" with Unit.Null, at 0x8C0200.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeAmplitudeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Amplitude", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeAmplitudeSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// The first entry is a ComboBox, not the TextBox used by the SA and VSA2017 amplitude
        /// tables. The two antenna entries keep their units, and a Switch at 0x080004 ends the
        /// table.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012AmplitudeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Amplitude", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Unit", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Ant Factor", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaFactor, DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Ant Gain", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaGain, DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("30dB Ext ATT", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AmplitudeSecondFunctionButtonsBaseID+0x04),
        };

        /// <summary>
        /// Offsets 0x00–0x03 match the SA amplitude table in label, kind and unit. A fifth entry,
        /// the Unit.Null "Div" TextBox, sits at 0x080104.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017AmplitudeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Amplitude", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Amplitude, VSA2017AmplitudeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Unit", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, VSA2017AmplitudeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Ant Factor", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaFactor, VSA2017AmplitudeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Ant Gain", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.AntennaGain, VSA2017AmplitudeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Div", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017AmplitudeSecondFunctionButtonsBaseID+0x04),
        };

        /// <summary>
        /// One Button at 0x900100.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGHoppingSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Load File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGHoppingSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// One Switch at 0x910100.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGPulseGenSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Pulse Gen", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SGPulseGenSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// Three ComboBoxes at 0x920100–0x920102, all Unit.Null.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AuxSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Aux1", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, AuxSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Aux2", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, AuxSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("CLK Freq", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, AuxSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// The two Buttons at 0x900000 and 0x900001 carry Unit.Frequency even though they are
        /// Buttons. They are followed by a frequency TextBox and a Unit.Null ComboBox.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAResolutionBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Min RBW", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Frequency, SAResolutionBandWidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Max RBW", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Frequency, SAResolutionBandWidthSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("RBW", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAResolutionBandWidthSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("FIR", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAResolutionBandWidthSecondFunctionButtonsBaseID+0x03),
        };

        /// <summary>
        /// Same labels, kinds and units in the same order as the SA table, so each offset names the
        /// same kind of control in both. Only the middle byte of the ID differs, giving
        /// 0x900200–0x900203.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeResolutionBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Min RBW", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Frequency, ScopeResolutionBandWidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Max RBW", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Frequency, ScopeResolutionBandWidthSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("RBW", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, ScopeResolutionBandWidthSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("FIR", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ScopeResolutionBandWidthSecondFunctionButtonsBaseID+0x03),
        };

        /// <summary>
        /// One Unit.Null ComboBox labelled "RBW" at 0x0C0000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012ResolutionBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("RBW", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012ResolutionBandWidthSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// A Switch at 0x0C0100 and a ComboBox at 0x0C0101. Unlike most ComboBoxes in this class,
        /// the ComboBox carries Unit.Frequency.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017PLLResolutionBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("RBW Auto", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017PLLResolutionBandWidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("RBW", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017PLLResolutionBandWidthSecondFunctionButtonsBaseID+0x01)
        };

        /// <summary>
        /// Labels, kinds and units are identical to the PLL table entry for entry. The only
        /// difference is the IDs, 0x0C1100 and 0x0C1101.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017FFTResolutionBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("RBW Auto", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017FFTResolutionBandWidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("RBW", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017FFTResolutionBandWidthSecondFunctionButtonsBaseID+0x01)
        };

        /// <summary>
        /// Same shape as the two resolution-bandwidth tables, a Switch then a frequency ComboBox,
        /// at 0x100100–0x100101.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017VideoBandWidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("VBW Auto", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017VideoBandWidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("VBW", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017VideoBandWidthSecondFunctionButtonsBaseID+0x01)
        };

        /// <summary>
        /// Two TextBoxes with Unit.Time, then a Button, with IDs 0x810000–0x810002.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SASweepTimeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("SweepTime", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SASweepTimeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("ADC Capture T", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SASweepTimeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Sweep T auto", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SASweepTimeSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// A ComboBox and a Switch, both Unit.Null, at 0x010000 and 0x010001.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012SweepTimeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("SweepMode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012SweepTimeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("FastScan", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012SweepTimeSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// One Unit.Time TextBox at 0x010100.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017SweepTimeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("SweepTime", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, VSA2017SweepTimeSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// Thirteen entries of all four kinds, the largest table, with IDs 0x900000–0x90000C. Only
        /// "Data Rate" (offset 0x03) carries a unit, Frequency. The last three offsets are written
        /// in lowercase hex, 0x0a to 0x0c, and equal 10 to 12.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SADemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Mov Avg", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Decrease", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Test Freq", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Data Rate", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SADemodulationSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Demod", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Save", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Correct", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("FIR", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("FC", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x09),
            new SecondFunctionButtonInfo("Load Patten File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x0a),
            new SecondFunctionButtonInfo("eye lines", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x0b),
            new SecondFunctionButtonInfo("phase number", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SADemodulationSecondFunctionButtonsBaseID+0x0c)
        };

        /// <summary>
        /// One Unit.Time TextBox at 0x050200.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] TimeBaseSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("time base", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, TimeBaseSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// One Unit.Null ComboBox at 0x090200. The brace on the next line is not indented, but it
        /// still opens this field's initializer.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VoltsDivSecondFunctionButtons =
{
            new SecondFunctionButtonInfo("Div", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, VoltsDivSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// One Unit.Null TextBox labelled "value" at 0x0D0200.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopePositionSecondFunctionButtons =
{
            new SecondFunctionButtonInfo("value", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopePositionSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// Two Unit.Null TextBoxes and a ComboBox at 0x110200–0x110202.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopePositionRangeSecondFunctionButtons =
{
            new SecondFunctionButtonInfo("min", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopePositionRangeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("max", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopePositionRangeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("cutting Freq", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ScopePositionRangeSecondFunctionButtonsBaseID+0x02),
        };


        /// <summary>
        /// Plain string array, public static but not readonly, so any code in the assembly can
        /// replace the whole array or assign its elements. Index 0 holds "Rising" and index 1
        /// "Falling". It holds no IDs or SecondFunctionButtonInfo entries.
        /// </summary>
        public static string[] TriggerMode =
        {
            "Rising",
            "Falling"
        };

        /// <summary>
        /// Seven Unit.Null entries at 0x120200–0x120206. They run Switch, ComboBox, two TextBoxes,
        /// Switch, TextBox, and end with a "Return" Button.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeTriggerSecondFunctionButtons =
{
            new SecondFunctionButtonInfo("Trigger", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Slope", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Start pos", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Threshold", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Denoise", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Delay count", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Return", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeTriggerSecondFunctionButtonsBaseID+0x06)
        };

        /// <summary>
        /// Eight Unit.Null entries at 0x130200–0x130207: two ComboBoxes, four calibration TextBoxes
        /// and two Buttons.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ScopeProbeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("probe", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("DC/AC", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("DC x1_CAL", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("AC x1_CAL", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("DC x10_CAL", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("AC x10_CAL", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Load from Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Save to Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ScopeProbeSecondFunctionButtonsBaseID+0x07)
        };
        /// <summary>
        /// Nine entries at 0x850200–0x850208: two ComboBoxes, three TextBoxes and four Switches. Of
        /// the TextBoxes, only "Time Step" (0x850204) carries Unit.Time.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAFreqTimeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("STFT Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("FFT Number", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Time Step#", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Max Time Step#", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Time Step", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SAFreqTimeSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Show I", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Show Q", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Show IQ", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Show Raw", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAFreqTimeSecondFunctionButtonsBaseID+0x08),
        };

        /// <summary>
        /// Five Unit.Null Switches at 0x050100–0x050104, one per detector label.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017DetectorTypeSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Sample", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DetectorTypeSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Average", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DetectorTypeSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Max", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DetectorTypeSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Min", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DetectorTypeSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Normal", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DetectorTypeSecondFunctionButtonsBaseID+0x04),
        };

        /// <summary>
        /// Eight entries at 0x090F00–0x090F07. The last label contains a CR LF pair, so a control
        /// that honours line breaks shows it on two lines.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] MarkerSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Name", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Enable", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Line", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Left", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Right", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Peak", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("ToCenter", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Turn off\r\nAll Marker", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, MarkerSecondFunctionButtonsBaseID+0x07),
        };

        /// <summary>
        /// Six entries at 0x091F00–0x091F05. "Name" is a Button here, while the marker table's
        /// "Name" is a ComboBox. The two "Next Peak" labels each contain a CR LF pair.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] PeakSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Name", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Peak", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Next Peak\r\nLeft", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Next Peak\r\nRight", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Trace", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Return", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PeakSecondFunctionButtonsBaseID+0x05),
        };

        /// <summary>
        /// Twelve entries in four triples, each a Switch, a "From" ComboBox and a "To" ComboBox.
        /// Triple k starts at offset 3k: for k = 2, "△Marker3" is at 0x0DFF06 and its "To" at
        /// 0x0DFF08. "From" and "To" each appear four times, so only the ID tells them apart. The
        /// labels hold a non-ASCII triangle, so the source encoding must be kept.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DeltaMarkerSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("△Marker1", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("From", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("To", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("△Marker2", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("From", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("To", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("△Marker3", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("From", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("To", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("△Marker4", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x09),
            new SecondFunctionButtonInfo("From", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x0a),
            new SecondFunctionButtonInfo("To", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DeltaMarkerSecondFunctionButtonsBaseID+0x0b)
        };

        /// <summary>
        /// Five entries at 0x11FF00–0x11FF04. Only the last two TextBoxes carry Unit.Frequency.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ChannelPowerSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("CH PR", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ChannelPowerSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Line", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ChannelPowerSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("CH NUM", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ChannelPowerSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("CH BW", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, ChannelPowerSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("SG BW", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, ChannelPowerSecondFunctionButtonsBaseID+0x04)
        };

        /// <summary>
        /// Two Switches and two Buttons at 0x02FF00–0x02FF03.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ReferenceLineSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Ref Line", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ReferenceLineSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Source", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ReferenceLineSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Copy", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ReferenceLineSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Save", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, ReferenceLineSecondFunctionButtonsBaseID+0x03)
        };

        /// <summary>
        /// Nine entries at 0x06FF00–0x06FF08, mostly Switches, with three file or reset Buttons
        /// whose labels contain CR LF pairs.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] LimitLineSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Limit Line", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Up Limit", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Load File\r\nUp Limit", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Low Limit", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Load File\r\nLow Limit", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Pass define", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Limit Line\r\nReset", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Alarm Sound", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Auto Stop", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, LimitLineSecondFunctionButtonsBaseID+0x08)
        };

        /// <summary>
        /// Three Switches in the order AM, FM, PM, at 0x030100–0x030102.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017AnalogDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("AM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("FM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("PM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// Twelve entries at 0x830100–0x83010B. The switches lie at AM 0x05, PM 0x06, Zero Span
        /// 0x07 and FM 0x08, not in the VSA2017 table's AM, FM, PM order, so the same label has
        /// different offsets in the two tables.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAAnalogDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Timebase (/DIV)", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Timebase Min (/DIV)", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Timebase Max (/DIV)", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Display Min", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Display Max", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("AM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("PM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Zero Span", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("FM", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("Deviation", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x09),
            new SecondFunctionButtonInfo("Filter BW", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x0a),
            new SecondFunctionButtonInfo("Trigger", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAAnalogDemodulationSecondFunctionButtonsBaseID+0x0b),
        };

        /// <summary>
        /// Two Switches at 0x070100 and 0x070101.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017DigitalDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("MSK", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("GMSK", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// Declared without readonly, so the field itself can be given a new array at run time.
        /// Twelve entries at 0x870100–0x87010B. Three TextBoxes carry Unit.Frequency: "Data Rate",
        /// "Freq Range" and "Fir FC".
        /// </summary>
        public static SecondFunctionButtonInfo[] SADigitalDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Data Rate", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SADigitalDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Cal Frequency", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Freq Range", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SADigitalDemodulationSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Demod", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("FM Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Chart", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Vector Line", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Auto Freq Update", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("FIR Filter", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("Fir Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x09),
            new SecondFunctionButtonInfo("Fir FC", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SADigitalDemodulationSecondFunctionButtonsBaseID+0x0a),
            new SecondFunctionButtonInfo("Dsp scale(%)", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SADigitalDemodulationSecondFunctionButtonsBaseID+0x0b),
        };

        /// <summary>
        /// Three Switches at 0x0B0100–0x0B0102.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017PhaseDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("BPSK", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017PhaseDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("QPSK", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017PhaseDemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("8PSK", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017PhaseDemodulationSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// Also not readonly. Compared with the SA digital table, the leading "File" Button moves
        /// "Data Rate" through "Demod" up one offset, and there is no "FM Mode" or "Dsp scale(%)"
        /// entry. From "Chart" at offset 0x05 through "Fir FC" at 0x0a, the offsets of both tables
        /// match.
        /// </summary>
        public static SecondFunctionButtonInfo[] SAPhaseDemodulationSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Data Rate", SecondFunctionButtonInfo.Function.TextBox,SecondFunctionButtonInfo.Unit.Frequency, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Cal Frequency", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Freq Range", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Demod", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Chart", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Vector Line", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Auto Freq Update", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("FIR Filter", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("Fir Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x09),
            new SecondFunctionButtonInfo("Fir FC", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, SAPhaseDemodulationSecondFunctionButtonsBaseID+0x0a),
        };

        /// <summary>
        /// One Switch at 0x0F0100.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017TriggerSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Trigger", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017TriggerSecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// Nine entries at 0x130100–0x130108. Two frequency TextBoxes and two time TextBoxes carry
        /// units, and a "Set Axis" Button ends the table.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017AnalogDemodulationSetupSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Chart Name", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("StartFreq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("CenterFreq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Auto Phase", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("IQ Phase", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("SAMP/SYM", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("ms/Div", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("FramePeriod", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Set Axis", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017AnalogDemodulationSetupSecondFunctionButtonsBaseID+0x08),
        };

        /// <summary>
        /// The first six entries match the analog setup table in label, kind and unit. They differ
        /// from offset 0x06 on, though "FramePeriod" sits at offset 0x07 in both. Ten entries at
        /// 0x131100–0x131109.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017DigitalDemodulationSetupSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Chart Name", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("StartFreq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("CenterFreq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Auto Phase", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("IQ Phase", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("SAMP/SYM", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("SymbolRate", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("FramePeriod", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Time, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("SymbolLength", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x08),
            new SecondFunctionButtonInfo("Set Axis", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017DigitalDemodulationSetupSecondFunctionButtonsBaseID+0x09),
        };

        /// <summary>
        /// Nine Unit.Null entries at 0x132100–0x132108: a ComboBox, six TextBoxes and two Buttons.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] VSA2017SetAxisSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Chart Name", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("LX Max Value", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("LX Increment", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("LX GridPen Count", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("BX Min Value", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("BX Increment", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("BX GridPen Count", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Set Axis", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Return", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, VSA2017SetAxisSecondFunctionButtonsBaseID+0x08),
        };

        /// <summary>
        /// Two Unit.Null ComboBoxes at 0x0E0100 and 0x0E0101.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] IQSelectionSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("I&Q", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, IQSelectionSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Bandwidth", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, IQSelectionSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// A Switch and two ComboBoxes at 0x120100–0x120102, which differ from the scope trigger
        /// IDs only in the middle byte.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] ClockSelectionSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Trigger", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, ClockSelectionSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Trigger Source", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ClockSelectionSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Trigger Mode", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, ClockSelectionSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// A Switch, a ComboBox and a TextBox at 0x0AFF00–0x0AFF02.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] OccupiedBandwidthSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("OBW", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, OccupiedBandwidthSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Line", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, OccupiedBandwidthSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Ratio(%)", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, OccupiedBandwidthSecondFunctionButtonsBaseID+0x02),
        };

        /// <summary>
        /// Seven entries at 0x930000–0x930006: six Buttons and one Switch at offset 0x02.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SAATESecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Start ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Reset ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Auto Load", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Load File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Send File to Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Load From Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Set SN", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SAATESecondFunctionButtonsBaseID+0x06)
        };


        /// <summary>
        /// Nine entries at 0x142100–0x142108. Switches sit at offsets 0x00 and 0x05, and every
        /// other entry is a Button.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SGATESecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("ATE", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Start TSG ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Start VSG ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Stop ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Reset ATE", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Single Test", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Load Default", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Send TSG File to Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Send VSG File to Dongle", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SGATESecondFunctionButtonsBaseID+0x08)
        };

        /// <summary>
        /// Two TextBoxes with Unit.Frequency at 0x820000 and 0x820001.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGFreqSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Freq", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, AWGFreqSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Clock", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, AWGFreqSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// Single entry using the base with no offset, which gives the same ID, 0x860000, as adding
        /// 0x00.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGChannelSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Channel", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, AWGChannelSecondFunctionButtonsBaseID),
        };

        /// <summary>
        /// Single TextBox at 0x8A0000, again with no offset added.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGGainSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Gain", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, AWGGainSecondFunctionButtonsBaseID),
        };

        /// <summary>
        /// Single TextBox at 0x8E0000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGOffsetSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Offset", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, AWGOffsetSecondFunctionButtonsBaseID),
        };

        /// <summary>
        /// Single TextBox at 0x920000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGConstSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Const", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, AWGConstSecondFunctionButtonsBaseID),
        };

        /// <summary>
        /// Single Button at 0x830000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] AWGSendIQSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Load File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, AWGSendIQSecondFunctionButtonsBaseID),
        };

        /// <summary>
        /// Nine entries at 0x80FF00–0x80FF08. The first eight are Buttons, and the last, "Last
        /// settings", is a Switch.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] PresetSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Preset1", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Preset2", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Preset3", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Preset4", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Preset5", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Preset6", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Custom", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x06),
            new SecondFunctionButtonInfo("Default", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x07),
            new SecondFunctionButtonInfo("Last settings", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, PresetSecondFunctionButtonsBaseID+0x08),
        };

        /// <summary>
        /// A Button at 0x81FF00 followed by five Switches at 0x81FF01–0x81FF05. The "△Marker" label
        /// contains the same non-ASCII triangle as the delta marker table.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SaveConfigSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Save Config", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("ALL", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Para", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Marker", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("△Marker", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("LimitLine", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, SaveConfigSecondFunctionButtonsBaseID+0x05),
        };

        /// <summary>
        /// Seven entries at 0x83FF00–0x83FF06. Switches sit at offsets 0x00 and 0x06, with Buttons
        /// between them.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] RecordSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Record", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Load Folder", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Play", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Stop", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Forward", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x04),
            new SecondFunctionButtonInfo("Backward", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x05),
            new SecondFunctionButtonInfo("Speed", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, RecordSecondFunctionButtonsBaseID+0x06),
        };

        /// <summary>
        /// One Unit.Null ComboBox at 0x850000.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] GeneralSettingsOfDORMEVAN2012SecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Density", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, GeneralSettingsOfDORMEVAN2012SecondFunctionButtonsBaseID+0x00),
        };

        /// <summary>
        /// Four entries at 0x850100–0x850103. "Amp Offset" is the only entry in the class that uses
        /// Unit.Gain.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] GeneralSettingsOfVSA2017SecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Load Cal File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, GeneralSettingsOfVSA2017SecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Density", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, GeneralSettingsOfVSA2017SecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Freq Offset", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Frequency, GeneralSettingsOfVSA2017SecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Amp Offset", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Gain, GeneralSettingsOfVSA2017SecondFunctionButtonsBaseID+0x03),
        };

        /// <summary>
        /// Two Unit.Null TextBoxes at 0x850200 and 0x850201. Its "Freq Offset" carries no unit,
        /// while the one in the VSA2017 general settings carries Unit.Frequency.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] SystemSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Freq Offset", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SystemSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Density Decay", SecondFunctionButtonInfo.Function.TextBox, SecondFunctionButtonInfo.Unit.Null, SystemSecondFunctionButtonsBaseID+0x01),
        };

        /// <summary>
        /// Five entries at 0x850000–0x850004: a Switch, a ComboBox and three Buttons.
        /// </summary>
        public static readonly SecondFunctionButtonInfo[] DORMEVAN2012AdapterSecondFunctionButtons =
        {
            new SecondFunctionButtonInfo("Remote", SecondFunctionButtonInfo.Function.Switch, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AdapterSecondFunctionButtonsBaseID+0x00),
            new SecondFunctionButtonInfo("Serial Port", SecondFunctionButtonInfo.Function.ComboBox, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AdapterSecondFunctionButtonsBaseID+0x01),
            new SecondFunctionButtonInfo("Get SN", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AdapterSecondFunctionButtonsBaseID+0x02),
            new SecondFunctionButtonInfo("Upload Cal File", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AdapterSecondFunctionButtonsBaseID+0x03),
            new SecondFunctionButtonInfo("Reset", SecondFunctionButtonInfo.Function.Button, SecondFunctionButtonInfo.Unit.Null, DORMEVAN2012AdapterSecondFunctionButtonsBaseID+0x04),
        };
    }
}
