using System;
using System.Runtime.InteropServices;

namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Win32 calls for painting the text boxes' own border. Where the platform has no window DC
	/// (Mono has no GetDCEx), GetDCEx answers IntPtr.Zero and the callers skip their painting.
	/// </summary>
	internal static class NativeMethods
	{
		public const int WM_NCPAINT = 0x0085;

		public enum TERNARY_RASTER_OPERATIONS : uint
		{
			SRCCOPY = 0x00CC0020
		}

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "GetDCEx")]
		private static extern IntPtr GetDCExNative(IntPtr hWnd, IntPtr hrgnClip, int flags);

		public static IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, int flags)
		{
			try
			{
				return GetDCExNative(hWnd, hrgnClip, flags);
			}
			catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
			{
				return IntPtr.Zero;
			}
		}

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr obj);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, int rop);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, TERNARY_RASTER_OPERATIONS rop);
	}
}
