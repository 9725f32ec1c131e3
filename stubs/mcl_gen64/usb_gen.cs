// Stand-in for the Mini-Circuits USB signal generator library (mcl_gen64.dll, class usb_gen, used by
// BELTANIX.SSG6400HS): a simulated generator that keeps its state (connected, frequency, power, output
// on/off). GetStatus gives 1 while connected (SAATE waits for 1); the other calls return 1 when done,
// 0 when not connected.
namespace mcl_gen64
{
    public class usb_gen
    {
        /// <summary>Serial number the simulated generator reports on Connect.</summary>
        public static string SerialNumber { get; set; } = "SSG-6400HS-STANDIN";

        public bool Connected { get; private set; }
        public double Frequency { get; private set; }
        public float Power { get; private set; }
        public bool OutputOn { get; private set; }

        /// <summary>Connects to the generator and writes back its serial number.</summary>
        public int Connect(ref string serialNumber)
        {
            Connected = true;
            serialNumber = SerialNumber;
            return 1;
        }

        /// <summary>1 while connected, 0 otherwise.</summary>
        public short GetStatus()
        {
            return (short)(Connected ? 1 : 0);
        }

        /// <summary>Sets frequency and power (values kept as given); trigOut is left as passed.</summary>
        public int SetFreqAndPower(ref double frequency, ref float power, ref int trigOut)
        {
            if (!Connected)
                return 0;
            Frequency = frequency;
            Power = power;
            return 1;
        }

        public int SetPowerON()
        {
            if (!Connected)
                return 0;
            OutputOn = true;
            return 1;
        }

        public int SetPowerOFF()
        {
            if (!Connected)
                return 0;
            OutputOn = false;
            return 1;
        }
    }
}
