/*
 * Exceptions for PrintCE.dll problems: one for when the library cannot be loaded, one for when its
 * version is too old. Each returns fixed Message text.
 */
using System;

namespace WelviVio
{
    public class PrintCE_LoadLib_Exception : System.Exception
    {
        
        public override string Message
        {
            get
            {
                return "PrintCE.dll not found";
            }
        }

        public PrintCE_LoadLib_Exception()
            : base()
        {
        }
    }

    public class PrintCE_VersionLib_Exception : System.Exception
    {
        public override string Message
        {
            get
            {
                return "You need PrintCE.dll version 2.5 or higher";
            }
        }

        public PrintCE_VersionLib_Exception()
            : base()
        {
        }
    }
}
