// Stand-in for the Tektronix RSA306 USB spectrum analyser wrapper (BELTANIX.RSA306 over RSA_API), driven
// by BELTANIX.SGATE and the SG calibration run in MainForm.GeneratorCalibration.cs. A simulated analyser: it keeps the
// settings and, after Run, returns from GetTrace a trace of traceLength points across the span: a
// noise floor set by the RBW plus a tone at the centre frequency at ToneLevel (dBm).
using System;

namespace BELTANIX
{
    public static class RSA306
    {
        public enum VerticalUnit { dBm }

        public enum Window { Kaiser }

        public class SpectrumSettings
        {
            public bool enableVBW;
            public int rbw;
            public int span;
            public int traceLength;
            public int vbw;
            public VerticalUnit verticalUnit;
            public Window window;
        }

        private static readonly Random noise = new Random();
        private static SpectrumSettings settings = new SpectrumSettings { rbw = 10000, span = 1000000, traceLength = 801 };
        private static bool dataReady;

        /// <summary>Level in dBm of the simulated tone at the centre frequency.</summary>
        public static double ToneLevel { get; set; } = -20;
        public static bool Connected { get; private set; }
        public static bool Enabled { get; private set; }
        public static double CenterFreq { get; private set; }
        public static double ReferenceLevel { get; private set; }

        public static void Connect(int deviceID)
        {
            Connected = true;
        }

        public static void Disconnect()
        {
            Connected = Enabled = dataReady = false;
        }

        public static void SetCenterFreq(double centerFreq)
        {
            CenterFreq = centerFreq;
        }

        public static void SetReferenceLevel(double referenceLevel)
        {
            ReferenceLevel = referenceLevel;
        }

        /// <summary>Keeps a copy, so later changes to the caller's object need another SetSettings.</summary>
        public static void SetSettings(SpectrumSettings spectrumSettings)
        {
            SpectrumSettings s = spectrumSettings;
            settings = new SpectrumSettings { enableVBW = s.enableVBW, rbw = s.rbw, span = s.span, traceLength = s.traceLength, vbw = s.vbw, verticalUnit = s.verticalUnit, window = s.window };
        }

        public static void SetEnable(bool enable)
        {
            Enabled = enable;
            if (!enable)
                dataReady = false;
        }

        /// <summary>Starts an acquisition; with the analyser connected and enabled a trace is ready at once.</summary>
        public static void Run()
        {
            dataReady = Connected && Enabled;
        }

        public static void Stop()
        {
            dataReady = false;
        }

        public static void WaitForDataReady(int timeoutMsec, ref bool ready)
        {
            ready = dataReady;
        }

        /// <summary>
        /// Writes min(maxTracePoints, traceLength) values in dBm from traceData on (the first element
        /// of the caller's buffer) and their number to outTracePoints. Returns 0, or 1 when no
        /// acquisition is ready.
        /// </summary>
        public static unsafe int GetTrace(int trace, int maxTracePoints, ref float traceData, ref int outTracePoints)
        {
            if (!dataReady)
                return 1;
            int n = Math.Min(maxTracePoints, settings.traceLength);
            // Thermal noise (-174 dBm/Hz) plus a 13 dB noise figure over the RBW.
            double rbw = Math.Max(1, settings.rbw);
            double floor = -161 + 10 * Math.Log10(rbw);
            fixed (float* data = &traceData)
            {
                for (int i = 0; i < n; i++)
                {
                    double offset = n > 1 ? settings.span * ((double)i / (n - 1) - 0.5) : 0;
                    // The tone spreads over the RBW filter, approximated as a Gaussian shape in dB.
                    double tone = ToneLevel - 3 * Math.Pow(2 * offset / rbw, 2);
                    double noiseLevel = floor + 2 * (noise.NextDouble() - 0.5);
                    data[i] = (float)(10 * Math.Log10(Math.Pow(10, tone / 10) + Math.Pow(10, noiseLevel / 10)));
                }
            }
            outTracePoints = n;
            return 0;
        }
    }
}
