// Stand-in for the Zebra printer maker's handheld SDK (ZSDK_API), which no registry serves: only the
// members ZebraPrinter.PrintData calls. The printer is a device, so Write appends what it is sent, as
// text tagged with the MAC address, to the device action log (the file named by ZENBENIA_DEVICE_LOG,
// or stderr when that is unset).
using System;
using System.IO;
using System.Text;

namespace ZSDK_API.Comm
{
    public class BluetoothPrinterConnection
    {
        private readonly string macAddress;

        public BluetoothPrinterConnection(string macAddress)
        {
            this.macAddress = macAddress;
        }

        public void Open()
        {
        }

        public void Write(byte[] data)
        {
            string line = string.Format("BluetoothPrinterConnection.Write {0} {1}{2}", macAddress, Encoding.Default.GetString(data), Environment.NewLine);
            string log = Environment.GetEnvironmentVariable("ZENBENIA_DEVICE_LOG");
            if (string.IsNullOrEmpty(log))
                Console.Error.Write(line);
            else
                File.AppendAllText(log, line);
        }

        public void Close()
        {
        }
    }
}
