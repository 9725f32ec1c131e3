/*
 * Forwards signal-generator commands to one static usb_gen instance from mcl_gen64, so every
 * caller shares the same connection; each method passes back the library's result unchanged.
 */
using mcl_gen64;

namespace BELTANIX
{
    public class SSG6400HS
    {
        static private usb_gen MyGen = new usb_gen();

        //**************** 连接信号源 ******************//
        static public int ConnectSSG6400HS()
        {
            string serial = "";
            return SSG6400HS.MyGen.Connect(ref serial);
        }

        //**************** 设置频率和功率值 ******************//
        static public int SetFreqAndPower(ref double freq, ref float pwr)
        {
            int ret = 0;
            // The library also writes through the ref argument, but the assignment runs after the
            // call, so the returned value replaces whatever was written into ret.
            ret = SSG6400HS.MyGen.SetFreqAndPower(ref freq, ref pwr, ref ret);
            return ret;
        }

        //**************** 获取状态 ******************//
        static public short getStatus()
        {
            return SSG6400HS.MyGen.GetStatus();
        }

        //**************** 开关 ******************//
        static public int SetPower(bool on)
        {
            if (on)
                return SSG6400HS.MyGen.SetPowerON();
            else
                return SSG6400HS.MyGen.SetPowerOFF();

        }
    }
}
