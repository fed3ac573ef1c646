// Stand-in for RaltaLia.Windows.GuiComponents.Win32: window owner and z-order calls of the
// Windows API. On this platform there is no such API, so they do nothing.
using System;

namespace RaltaLia.Windows.GuiComponents
{
	public static class Win32
	{
		public const int GWW_HWNDPARENT = -8;

		public static int SetWindowLong(IntPtr hWnd, int index, IntPtr newLong)
		{
			return 0;
		}

		public static int SetActiveWindow(int hWnd)
		{
			return 0;
		}

		public static int SetFocus(int hWnd)
		{
			return 0;
		}

		public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
		{
			return true;
		}
	}
}
