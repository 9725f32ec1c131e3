/*
 * Returns a dongle's sample-point count, with the source chosen by the product name that the
 * serial number maps to.
 */
using System;
using DongleParameter;

namespace DongleParameter
{
    class DORMEVAN
    {


        /// <summary>
        /// 傳入之USBDongle，轉換其格式後，取得取樣點數
        /// </summary>
        /// <param name="_DORMEVANDongle"></param>
        /// <returns></returns>
        public static UInt16 Return_Point_Amount(DORMEVANDongleInfo _DORMEVANDongle)
        {
            UInt16 _points = 0;

            // The first product name reads the point count from the 2012 parameters, the second
            // asks VSA2017.Get_Points, and any other name returns 0. Convert.ToUInt16 throws if
            // the value is outside the UInt16 range.
            if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[0])
            {
                _points = Convert.ToUInt16(_DORMEVANDongle.DORMEVAN2012Para.Points);
            }
            else if (SpectrumAnalyzer.Model.Return_Product_Name(_DORMEVANDongle.USBDongleInfo.SerialNumber) == SpectrumAnalyzer.Model.ProductName[1])
            {
                _points = VSA2017.Get_Points(_DORMEVANDongle);
            }

            return _points;
        }
    }
}
