/*
 * Runs the menu form as the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace ZenbeNia.DeviceTest2
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmMenu());
        }
    }
}
