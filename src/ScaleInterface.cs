/*
 * Reads a weight from the scale type chosen by conf.scaleType: over TCP (type 0), or over a serial
 * port with one of two protocols (types 1 and 2). getWeight dispatches and turns any exception
 * into a scale result, so callers get a value rather than an error. Each result carries a stable
 * flag and a weight, with the negative codes -1002 and -1003 in place of a weight on failure. The
 * serial readers share the sp field with openSerial and closeSerial, and close the port afterwards
 * only when they opened it themselves.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
namespace WelviVio
{
    public class ScaleInterface
    {
        
        SerialPort sp;
        Configuration conf;
        public ScaleInterface(Configuration conf)
        {
            this.conf = conf;
        }
        public scale getWeight()
        {
            // A disabled scale yields -1003 without touching any device.
            if (!conf.useScale) return new scale { stable = false, wg = -1003 };
            try
            {
                if (conf.scaleType == 0) return getWeightWIFIT();
                else if (conf.scaleType == 1) return getWeightCASserial();
                else if (conf.scaleType == 2) return getWeightTscaleserial();
            }
            catch
            {
                return new scale { stable = false, wg = -1002 };
            }
            // An unknown scaleType, or an exception from a reader, yields -1002.
            return new scale { stable = false, wg = -1002 };
        }
        private scale getWeightWIFIT()
        {
                // For the network scale, scalePort holds an IP address, not a port name; the port
                // number is fixed at 2101.
                IPAddress ipAddress = IPAddress.Parse(conf.scalePort);
                int port = 2101;
                TcpClient tcpClient = new TcpClient();

                tcpClient.Connect(new IPEndPoint(ipAddress, port));
                NetworkStream mail = tcpClient.GetStream();
                mail.Write(Encoding.UTF8.GetBytes("REXT" + (char)13), 0, 5);
                // One command is sent; the loop below only reads later replies and sends nothing
                // more.
                System.Threading.Thread.Sleep(600);
                Byte[] data = new Byte[256];
                int i = 0;
                bool stable = false;
                double weight = 0;

                //Opakování dotazů na aktuální hmotnost - až 10x
                while (!stable && i < 10) 
                {
                    i++;
                    int j = 0;
                    // Waits up to 20 polls of 300 ms, about 6 seconds, for data before giving up
                    // on this attempt.
                    while (!mail.CanRead || !mail.DataAvailable) {
                        if (j < 20)         //Ochrana proti zabrznutí
                        {
                            j++;
                            System.Threading.Thread.Sleep(300);
                        }
                        else
                        {
                            break;
                        }
                    }
                    
                    // No data after the wait ends the query with -1003.
                    if (!mail.DataAvailable)
                    {
                        try
                        {
                            mail.Close();
                            tcpClient.Close();
                        }
                        catch { };
                        return new scale { stable = false, wg = -1003 };

                    }

                    mail.Read(data, 0, 256);
                    // The whole 256-byte buffer is decoded, so bytes beyond this read still hold
                    // data from earlier reads, or zero.
                    string responseData = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                    string[] ok = responseData.Split(',');
                    

                    // Replies are comma separated, and field 1 equal to ST marks a stable weight
                    // in field 2. A reply with fewer fields throws, and getWeight turns that into
                    // -1002. After 10 replies without ST the result is unstable with weight 0.
                    if (ok[1] == "ST") 
                    {
                        stable = true;
                        // The decimal point is replaced with a comma before Double.Parse, which
                        // uses the current culture.
                        weight = Double.Parse(ok[2].Replace('.', ','));
                        break;
                    }
                }

               
                try
                {
                    mail.Close();
                    tcpClient.Close();
                }
                catch { };
                return new scale { stable = stable, wg = weight };
        }

        private scale getWeightCASserial()
        {
            try
            {
                bool clos = false;
                // clos records that this call opened the port, so the call closes it at the end; a
                // port that was already open stays open.
                if (sp == null || !sp.IsOpen)
                {
                    clos = true;
                    openSerial();
                }
                Byte[] com = new Byte[2];
                com[0] = 5;
                com[1] = 17;

                sp.Write(com, 0, 2);
                char[] data = new char[50];
                Thread.Sleep(150);

                
                
                sp.Read(data, 0, 50);
                // A zero first character after the read is taken as no communication: the port is
                // closed and -1002 returned. A read that gets no data within the 200 ms timeout
                // throws and also ends in -1002.
                if ((int)data[0] == 0) //nebyla navázana komunikace
                {
                    sp.Close();
                    return new scale { stable = false, wg = -1002 };
                }

                int i = 0;
                // Character 3 holds the status. The command is repeated up to 30 more times, every
                // 150 ms, until the status is S or U.
                while (data[3] != 'S' && data[3] != 'U' && i < 30)
                {
                    i++;
                    
                    sp.Write(com, 0, 2);
                    Thread.Sleep(150);
                    sp.Read(data, 0, 50);
                    
                }

                if (clos) closeSerial();

                try
                {
                    // The weight is the seven characters from index 4. It is stable only when the
                    // status is S, so a final U, or no S or U after 30 retries, gives stable
                    // false.
                    string pom = new string(data).Substring(4, 7).Replace('.', ',').Trim();
                    return new scale { stable = data[3] == 'S', wg = Double.Parse(pom) };
                }
                catch
                {
                    return new scale { stable = false, wg = -1002 };
                }

            }
            catch
            {
                return new scale { stable = false, wg = -1002 };
            }
        }

        private scale getWeightTscaleserial()
        {
            try
            {
                bool clos = false;
                if (sp == null || !sp.IsOpen)
                {
                    clos = true;
                    openSerial();
                }
                Byte[] com = new Byte[3];
                com[0] = 82;
                com[1] = 13;
                com[2] = 10;

                sp.Write(com, 0, 3);
                char[] data = new char[50];
                Thread.Sleep(150);
                sp.Read(data, 0, 50);
                string str = new string(data);
                if ((int)data[0] == 0) //nebyla navázana komunikace
                {
                    sp.Close();
                    return new scale { stable = false, wg = -1002 };
                }

                int i = 0;

                // Repeats the command up to 30 times until the reply starts with ST.
                while (!str.StartsWith("ST") && i < 30)
                {
                    i++;

                    sp.Write(com, 0, 3);
                    Thread.Sleep(150);
                    sp.Read(data, 0, 50);
                    str = new string(data);
                }

                if (clos) closeSerial();

                try
                {
                    // The weight is the eight characters from index 5; a parse failure gives
                    // -1002.
                    string pom = str.Substring(5, 8).Replace('.', ',').Trim();
                    return new scale { stable = str.StartsWith("ST"), wg = Double.Parse(pom) };
                }
                catch
                {
                    return new scale { stable = false, wg = -1002 };
                }

            }
            catch
            {
                return new scale { stable = false, wg = -1002 };
            }
        }
        
        internal void openSerial()
        {
            int com = -1;
            try
            {
                // The port number is taken from scalePort with "com" removed in any letter case.
                // For example, "Com3" gives 3, which opens COM3 at 9600 baud with a 200 ms read
                // timeout. Any failure is rethrown as a plain Exception, which the readers turn
                // into -1002.
                com = Int32.Parse(conf.scalePort.ToLower().Replace("com", ""));
                sp = new SerialPort("COM" + com, 9600);
                sp.ReadTimeout = 200;
                sp.Open();
            }
            catch { throw new Exception(); }
        }
        internal void closeSerial()
        {
            try
            {
                // Errors while closing are ignored.
                if (sp.IsOpen) sp.Close();
            }
            catch { }
        }
    }
}
