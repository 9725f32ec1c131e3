// Stand-in for the Windows user32 call keybd_event (Win32.User.keybd_event), which Mono on Linux
// does not have: the on-screen keypad's virtual key is handed to the focused control as the
// key-down, character and key-up messages a real key press makes, so its KeyDown/KeyPress/KeyUp
// handlers and its own editing run as for a typed key.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Win32Standin
{
    public static class Keyboard
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;

        private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Sends the virtual key _Vk to the focused control of the open forms. Does nothing when
        /// no control has the focus.
        /// </summary>
        public static void Send_Virtual_Key(byte _Vk)
        {
            Control Target = null;
            foreach (Form OpenForm in Application.OpenForms)
            {
                Target = Find_Focused(OpenForm) ?? Target;
            }
            if (Target == null)
            {
                return;
            }
            Send(Target, WM_KEYDOWN, _Vk);
            char KeyChar = To_Char((Keys)_Vk);
            if (KeyChar != '\0')
            {
                Send(Target, WM_CHAR, KeyChar);
            }
            Send(Target, WM_KEYUP, _Vk);
        }

        /// <summary>
        /// Character a virtual key types: digits, the keypad's '.', ',' and '-', Back, Enter and
        /// Escape. '\0' for keys that type nothing (the arrows).
        /// </summary>
        public static char To_Char(Keys _Key)
        {
            if (_Key >= Keys.D0 && _Key <= Keys.D9)
            {
                return (char)('0' + (_Key - Keys.D0));
            }
            switch (_Key)
            {
                case Keys.OemPeriod: return '.';
                case Keys.Oemcomma: return ',';
                case Keys.OemMinus: return '-';
                case Keys.Back: return '\b';
                case Keys.Return: return '\r';
                case Keys.Escape: return (char)27;
            }
            return '\0';
        }

        private static Control Find_Focused(Control _Parent)
        {
            if (_Parent.Focused)
            {
                return _Parent;
            }
            foreach (Control Child in _Parent.Controls)
            {
                if (Child.ContainsFocus)
                {
                    return Find_Focused(Child);
                }
            }
            return null;
        }

        private static void Send(Control _Target, int _Msg, int _WParam)
        {
            object[] Arguments = { Message.Create(_Target.Handle, _Msg, new IntPtr(_WParam), IntPtr.Zero) };
            WndProc.Invoke(_Target, Arguments);
        }
    }
}
