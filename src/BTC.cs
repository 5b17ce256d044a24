/*
 * Exposes the native bluetooth_load export of DeviceAPI.dll to managed code through P/Invoke.
 */
using System.Runtime.InteropServices;

namespace WelviVio
{
    public static class BTC
    {
        [DllImport("DeviceAPI.dll",EntryPoint="bluetooth_load",SetLastError=true)]
        public extern static bool bluetooth_load();

    }
}
