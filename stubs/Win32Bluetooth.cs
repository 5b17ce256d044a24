// Stand-in for the terminal's Bluetooth driver check. This machine has no Bluetooth driver of
// the terminal, so the check says that none is there.
namespace WelviVio
{
    public static class Win32Bluetooth
    {
        public static bool ExistBluetooth() { return false; }
    }
}
