/*
 * Reports the primary display's size and orientation and flips it for two fixed panel sizes,
 * 240×320 and 320×480. GetCurrentScreenSize compares the sum of width and height with each panel's
 * sum, then picks the portrait or rotated size from ISDisplayVitcalScreen. RotateScreen reads the
 * current orientation through one ChangeDisplaySettingsEx call and writes the toggled value with a
 * second. SetScreenDisplayVitycal rotates only when the screen is not already vertical.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenbeNia.Device.Core
{
    /// <summary>
    /// 显示屏方向旋转类
    /// </summary>
    public class ScreenRotate
    {
        const int T20SCREENWIDTH = 240;
 
        const int T28SCREENWIDTH = 320;

        const int T20SCREENHEIGHT = 320;
 
        const int T28SCREENHEIGHT = 480;

        #region 屏幕单元属性

        public static Size T20ScreenSize
        {
            get { return new Size(T20SCREENWIDTH,T20SCREENHEIGHT); }
        }

        public static Size T20ScreenSizeR90
        {
            get { return new Size(T20SCREENHEIGHT,T20SCREENWIDTH); }
        }

        public static Size T28ScreenSize
        {
            get { return new Size(T28SCREENWIDTH,T28SCREENHEIGHT); }
        }


        public static Size T28ScreenSizeR90
        {
            get { return new Size(T28SCREENHEIGHT,T28SCREENWIDTH); }
        }

        /// <summary>
        /// 判断显示屏是否是垂直的
        /// </summary>
        public static bool ISDisplayVitcalScreen
        {
            // A square screen has equal sides, so it counts as horizontal here.
            get {

                Size s = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;
                return s.Width < s.Height;
            }
        }

        /// <summary>
        /// 获取当前屏幕大小
        /// </summary>
        public static Size GetCurrentScreenSize()
        { 
             
            Size size = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;
            // Width plus height is the same in either orientation, so the sum identifies the panel
            // before orientation is considered. For example, 480×320 sums to 800, which matches
            // 320+480, so the horizontal branch returns T28ScreenSizeR90 (480×320).
            int widthPlusHeight = size.Width + size.Height;
            if (ISDisplayVitcalScreen)
            { 
                //垂直屏幕
                if (widthPlusHeight == T20SCREENHEIGHT + T20SCREENWIDTH)return T20ScreenSize; 
                if (widthPlusHeight == T28SCREENHEIGHT + T28SCREENWIDTH)return T28ScreenSize;

                // Any sum matching neither panel falls back to the T20 size. This includes sizes
                // from other hardware.
                return T20ScreenSize; 
            }
            else
            {
                //水平屏幕
                if (widthPlusHeight == T20SCREENHEIGHT + T20SCREENWIDTH)return T20ScreenSizeR90;
                if (widthPlusHeight == T28SCREENHEIGHT + T28SCREENWIDTH)return T28ScreenSizeR90;

                return T20ScreenSizeR90; 
            } 
        }
        #endregion

        #region 切换屏幕方向
        /// <summary>
        /// 切换屏幕方向
        /// </summary>
        public static void RotateScreen()
        {
            DEVMODE dm = new DEVMODE();

            // dmSize gives the native side the byte length of the struct, 192 per its layout.
            dm.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            dm.dmFields = 0x00800000;
            // dm is passed by ref, so the toggle below reads the orientation this call writes
            // back. Without it, dmDisplayOrientation would still be its default of 0.
            PosModule.ChangeDisplaySettingsEx(null, ref dm, IntPtr.Zero, 2, IntPtr.Zero);
            // dmFields is set again before the write call, in case the first call changed it.
            dm.dmFields = 0x00800000;
            // Only two values are used: 0 becomes 1, and any other value becomes 0.
            dm.dmDisplayOrientation = (dm.dmDisplayOrientation == 0 ? 1 : 0);
            PosModule.ChangeDisplaySettingsEx(null, ref dm, IntPtr.Zero, 0, IntPtr.Zero);
        }

        /// <summary>
        /// 设置屏幕为垂直
        /// </summary>
        public static void SetScreenDisplayVitycal()
        {
            // The check keeps this idempotent. A direct RotateScreen call flips the orientation
            // every time.
            if (!ISDisplayVitcalScreen)
            {
                RotateScreen();
            }
        }

        #endregion

    }
}
