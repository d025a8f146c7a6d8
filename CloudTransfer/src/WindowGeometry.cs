/*
 * Computes pixel differences between rectangles that NativeMethods2 fills for window handles.
 * GetOffset takes the difference of two windows' ClientRect hab()/had() values, and GetClientSize
 * takes one window's ClientRect hab()/had() minus its WindowRect Left/Top.
 */
using System;
using System.Drawing;

internal static class WindowGeometry
{
    internal static Point GetOffset(IntPtr intPtr1, IntPtr intPtr2)
    {
        ClientRect rect = default(ClientRect);
        NativeMethods2.ykj(intPtr1, ref rect);

        ClientRect rect2 = default(ClientRect);
        NativeMethods2.ykj(intPtr2, ref rect2);

        Point returnPoint = new Point(rect.hab() - rect2.hab(), rect.had() - rect2.had());
        return returnPoint;
    }

    internal static Size GetClientSize(IntPtr windowHandle)
    {
        ClientRect rect = default(ClientRect);
        NativeMethods2.ykj(windowHandle, ref rect);

        WindowRect windowRect = default(WindowRect);
        NativeMethods2.ykg(windowHandle, ref windowRect);

        // For example, hab() of 500 with Left of 100 gives a width of 400, and had() of 300 with
        // Top of 50 gives a height of 250.
        int width = rect.hab() - windowRect.Left;
        int height = rect.had() - windowRect.Top;

        return new Size(width, height);
    }
}
