/*
 * Maps a device serial number to display strings by testing characters 2–4 of the serial against
 * fixed codes. Return_Product_Name and Return_Product_Description pick entries from their static
 * arrays by position. Both fall back to the array's last entry for a null, empty or unmatched
 * serial. Return_Device_Model chooses a label from the code and a slot index, giving "-" when
 * nothing matches.
 */
using System;

namespace SpectrumAnalyzer
{
    class Model
    {
        /// <summary>
        /// The last entry is the fallback for unrecognized serials, so new names belong before it,
        /// with ProductNameIndex kept in step.
        /// </summary>
        public static readonly string[] ProductName = { "DORMEVAN2012", "VSA2017", "Unknown" };
        /// <summary>
        /// Indexes into ProductName.
        /// </summary>
        public enum ProductNameIndex
        {
            /// <summary>
            /// Each value must equal the position of its name in ProductName.
            /// </summary>
            DORMEVAN2012 = 0,
            VSA2017 = 1
        }
        /// <summary>
        /// Settings of the VSA2017 main form.
        /// </summary>
        public static class VSA2017MainForm
        {
            /// <summary>
            /// Indexes into Unit.UnitConversion.AmplitudeUnit.
            /// </summary>
            public enum AmplitudeUnit
            {
                dBm = 0
            }
        }
        /// <summary>
        /// Return_Product_Description returns these by position for specific codes, so reordering
        /// entries changes which code gets which text; the final entry is its fallback.
        /// </summary>
        public static readonly string[] ProductDescription = { "DORMEVAN4G1 USB Mini Spectrum Analyer",
                                                               "DORMEVAN5G1 USB Mini Spectrum Analyer",
                                                               "DORMEVAN6G1 USB Mini Spectrum Analyer",
                                                               "DORMEVAN8G1 USB Mini Spectrum Analyer",
                                                               "DORMEVAN12G5 USB Mini Spectrum Analyer",
                                                               "VSA6G2A USB Vector Spectrum Analyer",
                                                               "VSA6G2B USB Vector Spectrum Analyer",
                                                               "DORMEVAN USB Spectrum Analyzer",
                                                               "BELTANIX USB RF Equipment"};
        public static readonly string[] ModelType = { "DORMEVAN4G1", "DORMEVAN5G1", "DORMEVAN6G1", "DORMEVAN8G1", "DORMEVAN12G5", "VSA6G2-A", "VSA6G2-B", "VSA12G", "Unknown" };
        public static readonly string[] DeviceStatus = { "Connected", "Disconnected" };

        /// <summary>
        /// Returns a label for slot index 0 to 3 when the serial code matches one of five values.
        /// Any other index, or an unmatched code, falls through to "-", while a null or empty
        /// serial gives "Unknown". For example, code "629" returns "--" for index 0 but "-" for
        /// index 4. The catch turns a Substring exception from a serial shorter than five
        /// characters into "-" as well.
        /// </summary>
        public static string Return_Device_Model(int index, string _SerialNumber)
        {
            try
            {
                if (string.IsNullOrEmpty(_SerialNumber))
                {
                    return "Unknown";
                }
                // The codes are distinct, so at most one block can match; Substring is recomputed
                // for each comparison.
                if (_SerialNumber.Substring(2, 3) == "619")
                {
                    if (index == 0) { return "BELTANIX6G4vsa"; }
                    if (index == 1) { return "RF Signal Gen"; }
                    if (index == 2) { return "DC Mode"; }
                    if (index == 3) { return "AWG"; }
                }
                if (_SerialNumber.Substring(2, 3) == "629")
                {
                    if (index == 0) { return "--"; }
                    if (index == 1) { return "BELTANIX6G4vsg"; }
                    if (index == 2) { return "--"; }
                    if (index == 3) { return "AWG"; }
                }
                if (_SerialNumber.Substring(2, 3) == "639")
                {
                    if (index == 0) { return "BELTANIX6G4vsa/vsg"; }
                    if (index == 1) { return "RF Signal Gen"; }
                    if (index == 2) { return "DC Mode"; }
                    if (index == 3) { return "AWG"; }
                }
                if (_SerialNumber.Substring(2, 3) == "649")
                {
                    if (index == 0) { return "BELTANIX13G5vsa/vsg"; }
                    if (index == 1) { return "RF Signal Gen"; }
                    if (index == 2) { return "DC Mode"; }
                    if (index == 3) { return "AWG"; }
                }
                if (_SerialNumber.Substring(2, 3) == "659")
                {
                    if (index == 0) { return "BELTANIX18G5vsg/vsg"; }
                    if (index == 1) { return "RF Signal Gen"; }
                    if (index == 2) { return "DC Mode"; }
                    if (index == 3) { return "AWG"; }
                }
            }
            catch (Exception)
            { }            
            return "-";
        }
        /// <summary>
        /// There is no try/catch here, so a non-empty serial shorter than five characters throws
        /// ArgumentOutOfRangeException to the caller.
        /// </summary>
        public static string Return_Product_Name(string _SerialNumber)
        {
            if (string.IsNullOrEmpty(_SerialNumber))
            {
                // GetLength(0) - 1 selects the last entry, index 2, so the fallback follows the
                // array if names are added.
                return ProductName[ProductName.GetLength(0) - 1];
            }
            // Five codes share ProductName[0]; for example, a serial whose characters 2–4 are
            // "518" returns the first name.
            if (_SerialNumber.Substring(2, 3) == "418" ||
                _SerialNumber.Substring(2, 3) == "518" ||
                _SerialNumber.Substring(2, 3) == "618" ||
                _SerialNumber.Substring(2, 3) == "818" ||
                _SerialNumber.Substring(2, 3) == "218")
            {
                return ProductName[0];
            }
            if (_SerialNumber.Substring(2, 3) == "638")
            {
                return ProductName[1];
            }
            return ProductName[ProductName.GetLength(0) - 1];
        }
        public static string Return_Product_Description(string _SerialNumber)
        {
            if (string.IsNullOrEmpty(_SerialNumber))
            {
                return ProductDescription[ProductDescription.GetLength(0) - 1];
            }
            // Each of six codes selects its own position from 0 to 5; for example, "218" selects
            // index 4.
            if (_SerialNumber.Substring(2, 3) == "418")
            {
                return ProductDescription[0];
            }
            if (_SerialNumber.Substring(2, 3) == "518")
            {
                return ProductDescription[1];
            }
            if (_SerialNumber.Substring(2, 3) == "618")
            {
                return ProductDescription[2];
            }
            if (_SerialNumber.Substring(2, 3) == "818")
            {
                return ProductDescription[3];
            }
            if (_SerialNumber.Substring(2, 3) == "218")
            {
                return ProductDescription[4];
            }
            if (_SerialNumber.Substring(2, 3) == "638")
            {
                return ProductDescription[5];
            }
            // An unmatched code returns the last of the nine entries, index 8.
            return ProductDescription[ProductDescription.GetLength(0) - 1];
        }
    }
}
