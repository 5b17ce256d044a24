namespace WelviVio
{
    /// <summary>
    /// The values are not in port order: COM9 to COM12 come after FILE and NET (11 to 14), and NONE
    /// is -1.
    /// </summary>
    public enum ASCII_PORT
    {
    ASCII_NONE  =-1,       // nevyuzit
    ASCII_IR	=0,        // infra comm port (FIRComBaudRate,FIRComDataBits,FIRComParity),NET , LPT
    ASCII_COM1	=1,		// serial	
    ASCII_COM2	=2,		// serial
    ASCII_COM3	=3,		// serial
    ASCII_COM4	=4,		// serial
    ASCII_COM5	=5,		// serial
    ASCII_COM6	=6,		// serial
    ASCII_COM7	=7,		// serial
    ASCII_COM8	=8,		// serial
    ASCII_FILE	=9,		// filename
    ASCII_NET	=10,	// target - server IP addr:port
    ASCII_COM9	=11,	// serial
    ASCII_COM10	=12,	// serial
    ASCII_COM11	=13,	// serial
    ASCII_COM12	=14,	// serial
    ASCII_BTBROAD = 15, // bluetooth
    ASCII_BTMSOFT = 16, // bluetooth
    ASCII_LPT1  =17,    //printer
    ASCII_USB   =18    //usb
    }
}
