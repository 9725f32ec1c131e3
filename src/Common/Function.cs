using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Small helpers shared by the main form and the spectrum-analyzer features.
    /// </summary>
    public static class Function
    {
        /// <summary>
        /// Player of the limit-line alarm; kept so that a later call can stop it.
        /// </summary>
        private static SoundPlayer AlarmSoundPlayer;

        #region 延遲
        /// <summary>
        /// Waits _Milliseconds while the calling thread keeps handling its window messages, so a
        /// wait on the UI thread does not freeze the form or block a thread that invokes it.
        /// </summary>
        public static void Delay(int _Milliseconds)
        {
            Stopwatch _Stopwatch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            } while (_Stopwatch.ElapsedMilliseconds < _Milliseconds);
        }
        #endregion 延遲

        #region 數值判斷
        /// <summary>
        /// True if the text is a number, written with either "." or the current culture's decimal
        /// separator (e.g. "-30.5", "12", "1e3").
        /// </summary>
        public static bool IsNumber(string _Text)
        {
            double _Value;
            if (string.IsNullOrWhiteSpace(_Text))
            {
                return false;
            }
            return double.TryParse(_Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _Value)
                || double.TryParse(_Text, NumberStyles.Float, CultureInfo.CurrentCulture, out _Value);
        }

        /// <summary>
        /// Largest value of the array, 0 for an empty array.
        /// </summary>
        public static uint Return_Max_Value(uint[] _Values)
        {
            uint _Max = 0;
            for (int i = _Values.GetLowerBound(0); i < _Values.Length; i++)
            {
                _Max = Math.Max(_Max, _Values[i]);
            }
            return _Max;
        }
        #endregion 數值判斷

        #region 變數遞增
        /// <summary>
        /// Adds _Step and wraps around inside _Minimum.._Maximum: past the maximum gives the
        /// minimum, below the minimum gives the maximum (e.g. 3 + 1 in 0..3 gives 0).
        /// </summary>
        public static int Variable_Increament_with_Loop(int _Value, int _Minimum, int _Maximum, int _Step)
        {
            int _NewValue = _Value + _Step;
            if (_NewValue > _Maximum)
            {
                return _Minimum;
            }
            if (_NewValue < _Minimum)
            {
                return _Maximum;
            }
            return _NewValue;
        }

        /// <summary>
        /// Adds _Step and stops at the limits _Minimum.._Maximum (e.g. 3 + 1 in 0..3 stays 3).
        /// </summary>
        public static int Variable_Increament_without_Loop(int _Value, int _Minimum, int _Maximum, int _Step)
        {
            int _NewValue = _Value + _Step;
            if (_NewValue > _Maximum)
            {
                return _Maximum;
            }
            if (_NewValue < _Minimum)
            {
                return _Minimum;
            }
            return _NewValue;
        }
        #endregion 變數遞增

        #region 檔案
        /// <summary>
        /// A new file name from the current time, e.g. "20240131_154502_123".
        /// </summary>
        public static string Random_File_Name()
        {
            return DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Plays (_Play true) or stops (_Play false) a .wav file, once or in a loop. Returns
        /// "True" while the sound is playing, "False" otherwise (stopped, or the file could not be
        /// played).
        /// </summary>
        public static string Play_Sound_File(string _FilePath, bool _Loop, bool _Play)
        {
            if (AlarmSoundPlayer != null)
            {
                AlarmSoundPlayer.Stop();
                AlarmSoundPlayer.Dispose();
                AlarmSoundPlayer = null;
            }
            if (!_Play || string.IsNullOrEmpty(_FilePath) || !File.Exists(_FilePath))
            {
                return bool.FalseString;
            }
            try
            {
                AlarmSoundPlayer = new SoundPlayer(_FilePath);
                if (_Loop)
                {
                    AlarmSoundPlayer.PlayLooping();
                }
                else
                {
                    AlarmSoundPlayer.Play();
                }
                return bool.TrueString;
            }
            catch (Exception)
            {
                return bool.FalseString;
            }
        }
        #endregion 檔案
    }
}
