// Stand-in for InTheHand.Net (32feet Bluetooth library). Bluetooth radios are devices that this
// machine has none of: the types carry their values, discovery finds no device, and a serial port
// over Bluetooth never opens.
using System;
using System.Collections.Generic;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        readonly ulong value;
        BluetoothAddress(ulong value) { this.value = value; }

        public static BluetoothAddress Parse(string address)
        {
            return new BluetoothAddress(Convert.ToUInt64(address.Replace(":", "").Replace("-", ""), 16));
        }

        public override string ToString() { return value.ToString("X12"); }
    }

    public class BluetoothEndPoint
    {
        public BluetoothAddress Address { get; private set; }
        public Guid Service { get; private set; }

        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }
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
        public string PortName { get; private set; }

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
        public string DeviceName { get; set; }
        public InTheHand.Net.BluetoothAddress DeviceAddress { get; set; }
    }

    public class BluetoothClient
    {
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices)
        {
            return new List<BluetoothDeviceInfo>().ToArray();
        }
    }
}
