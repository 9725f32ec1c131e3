/*
 * Bundles a device record with a DORMEVAN2012 and a VSA2017 parameter set; the constructor creates
 * all three, so a new instance has no null members.
 */
namespace DongleParameter
{
    public class DORMEVANDongleInfo
    {
        public DeviceManagement.USBDongleInfo USBDongleInfo = null;
        public DongleParameter.DORMEVAN2012ParameterInfo DORMEVAN2012Para = null;
        public DongleParameter.VSA2017ParameterInfo VSA2017Para = null;

        public DORMEVANDongleInfo()
        {
            this.USBDongleInfo = new DeviceManagement.USBDongleInfo();
            this.DORMEVAN2012Para = new DORMEVAN2012ParameterInfo();
            this.VSA2017Para = new VSA2017ParameterInfo();
        }
    }
}
