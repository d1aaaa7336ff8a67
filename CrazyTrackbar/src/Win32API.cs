/*
 * Declares the user32 GetKeyState import used to test whether Ctrl or Shift is down.
 */
using System.Runtime.InteropServices;
using System.Security;

internal class Win32API
{
    [DllImport("User32", CharSet = CharSet.Auto, ExactSpelling = true), SuppressUnmanagedCodeSecurity]
    public static extern short GetKeyState(int virtualKey);

}
