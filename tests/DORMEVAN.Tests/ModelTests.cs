/*
 * Checks two static lookups that turn a serial string, plus a slot number for the device model,
 * into display text. Fixed serials are compared with expected strings, including the fallbacks for
 * unlisted codes, short, empty and null input.
 */
using SpectrumAnalyzer;
using Xunit;

namespace DORMEVAN.Tests
{
    /// <summary>
    /// The device status labels show these names on connect; they key off serial characters 2 to 4.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void Device_model_follows_the_serial_code_and_the_slot()
        {
            Assert.Equal("BELTANIX6G4vsa", Model.Return_Device_Model(0, "CN61900001001"));
            Assert.Equal("AWG", Model.Return_Device_Model(3, "CN62900001001"));
            // Same serial as the line above, but slot 0 instead of 3: the slot alone changes the
            // result, here to "--".
            Assert.Equal("--", Model.Return_Device_Model(0, "CN62900001001"));
            Assert.Equal("-", Model.Return_Device_Model(0, "CN99900001001"));
            // A three-character serial gives "-" like an unlisted code, while the empty string
            // below gives "Unknown", so the two fallbacks differ.
            Assert.Equal("-", Model.Return_Device_Model(0, "CN6"));
            Assert.Equal("Unknown", Model.Return_Device_Model(0, ""));
        }

        [Fact]
        public void Product_name_and_description_follow_the_serial_code()
        {
            Assert.Equal("DORMEVAN2012", Model.Return_Product_Name("CN21800001001"));
            Assert.Equal("VSA2017", Model.Return_Product_Name("CN63800001100"));
            Assert.Equal("Unknown", Model.Return_Product_Name("CN61900001001"));
            Assert.Equal("Unknown", Model.Return_Product_Name(null));
            // Compared with entry 5 of the public table, so this check follows the table's
            // contents rather than a fixed string.
            Assert.Equal(Model.ProductDescription[5], Model.Return_Product_Description("CN63800001100"));
            Assert.Equal("BELTANIX USB RF Equipment", Model.Return_Product_Description("CN61900001001"));
        }
    }
}
