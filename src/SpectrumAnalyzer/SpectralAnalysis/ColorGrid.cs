using System;
using System.Drawing;

namespace SpectrumAnalyzer
{
    /// <summary>
    /// Palette of the density and waterfall colour grids.
    /// </summary>
    public static class ColorGrid
    {
        /// <summary>
        /// 101 OLE colours for the grid's 101 palette steps (values 0.01 to 1.01): black for
        /// nothing, then blue, cyan, green, yellow and red as the value rises. _Reverse turns the
        /// order round.
        /// </summary>
        public static uint[] Create_Palette(bool _Reverse)
        {
            Color[] _anchors = { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red };
            uint[] _palette = new uint[101];
            _palette[0] = (uint)ColorTranslator.ToOle(Color.Black);
            for (int i = 1; i < _palette.Length; i++)
            {
                // Position along the anchors: step 1 is blue, step 100 red.
                double _position = (i - 1) * (_anchors.Length - 1) / 99.0;
                int _low = Math.Min((int)_position, _anchors.Length - 2);
                double _fraction = _position - _low;
                Color _color = Color.FromArgb(
                    (int)Math.Round(_anchors[_low].R + (_anchors[_low + 1].R - _anchors[_low].R) * _fraction),
                    (int)Math.Round(_anchors[_low].G + (_anchors[_low + 1].G - _anchors[_low].G) * _fraction),
                    (int)Math.Round(_anchors[_low].B + (_anchors[_low + 1].B - _anchors[_low].B) * _fraction));
                _palette[i] = (uint)ColorTranslator.ToOle(_color);
            }
            if (_Reverse)
            {
                Array.Reverse(_palette);
            }
            return _palette;
        }
    }
}
