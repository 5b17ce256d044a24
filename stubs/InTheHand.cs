// Stand-in for InTheHand.Net (32feet Bluetooth library). Bluetooth radios are devices that this
// machine has none of: an address is parsed, discovery finds no device, and a serial port
// over Bluetooth never opens.
using System;
using System.Collections.Generic;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        BluetoothAddress() { }

        public static BluetoothAddress Parse(string address)
        {
            Convert.ToUInt64(address.Replace(":", "").Replace("-", ""), 16);
            return new BluetoothAddress();
        }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service) { }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}

namespace InTheHand.Net.Ports
{
    public class BluetoothSerialPort
    {
        public static BluetoothSerialPort CreateClient(string portName, InTheHand.Net.BluetoothEndPoint endPoint)
        {
            throw new System.IO.IOException("No Bluetooth radio: " + portName + " cannot be opened");
        }

        public void Close() { }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
    }

    public class BluetoothClient
    {
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices)
        {
            return new List<BluetoothDeviceInfo>().ToArray();
        }
    }
}
