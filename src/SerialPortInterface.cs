/*
 * Wraps a System.IO.Ports SerialPort for a Form1 window. Port settings are kept in fields and
 * copied onto the port only when Open runs, which then starts a background thread that reads
 * incoming bytes. That thread decodes each chunk as ASCII, appends its hex form, logs text before
 * the terminator byte and passes the text to the form through threadSafeAddConsoleText.
 * outputToSerialConsole offers a second, polling route for the same text, sharing receivedString
 * with the read thread under receivedStringLock. Writes run synchronously on the caller's thread.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace _485USBSerial
{
    class SerialPortInterface
    {
        private SerialPort m_serialPort;
        private int m_baudRate;
        private int m_dataBits;
        private Handshake m_handshake;
        private Parity m_parity;
        private string m_portName;
        private StopBits m_stopBits;

        private string receivedString = string.Empty;
        private string hexString = string.Empty;
        private string asciiString = string.Empty;
        /// <summary>
        /// Byte that ends a message; the read thread splits received text at its first occurrence.
        /// </summary>
        private byte m_terminator = 0x04; //0x04 is EOT (end of transmission)
        Thread readThread;
        /// <summary>
        /// Cleared to stop the read loop. The loop sets it back to true when it exits, so a later
        /// Open can start a new thread.
        /// </summary>
        bool keepReading = true;
        /// <summary>
        /// Held by the read thread while it sets and passes on receivedString, and by
        /// outputToSerialConsole while it hands receivedString over and clears it, so no text
        /// arrives between the two.
        /// </summary>
        object receivedStringLock = new object();
        Form1 form;

        /// <summary>
        /// Only the handshake is set here, so baud rate, data bits and port name stay at 0 or null.
        /// They must be set through the properties before Open, or assigning them to the port
        /// throws and Open returns false.
        /// </summary>
        public SerialPortInterface(Form1 form)
        {
            m_handshake = Handshake.None;

            m_serialPort = new SerialPort();

            this.form = form;            
        }
        
        public SerialPortInterface(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits, Form1 form)
        {
            m_portName = portName;
            m_baudRate = baudRate;
            m_dataBits = dataBits;
            m_parity = parity;
            m_stopBits = stopBits;
            m_handshake = Handshake.None; 

            m_serialPort = new SerialPort();

            this.form = form;
        }

        public SerialPortInterface(string portName,Form1 form)
        {
            m_portName = portName;

            m_serialPort = new SerialPort();

            this.form = form;
        }

        #region SerialPortInterface Public Methods
        /// <summary>
        /// Returns true once the port is open and a new read thread is running. Any exception,
        /// including one from an invalid setting, yields false.
        /// </summary>
        public bool Open()
        {
            try
            {
                // Reopening goes in three steps: stop the loop, close the port so the thread's
                // blocking Read fails and the loop ends, then wait for the thread before reusing
                // the port.
                if (m_serialPort.IsOpen)
                {
                    keepReading = false;
                    Close();
                    readThread.Join();
                } 
                m_serialPort.BaudRate = m_baudRate;
                m_serialPort.DataBits = m_dataBits;
                m_serialPort.Handshake = m_handshake;
                m_serialPort.Parity = m_parity;
                m_serialPort.PortName = m_portName;
                m_serialPort.StopBits = m_stopBits;

                m_serialPort.Open();

                readThread = new Thread(readThreadEntry);
                readThread.Start();
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Close()
        {
            try
            {
                m_serialPort.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the three caught exception types become false; any other exception from Write
        /// reaches the caller.
        /// </summary>
        public bool WriteString(string data)
        {
            try
            {
                m_serialPort.Write(data);
            }
            catch (System.InvalidOperationException e)
            {
                Console.WriteLine("A Invalid Operation exception occurred:{0}", e.ToString() + ".\n");
                return false;
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("A Argument Null exception occurred:{0}", e.ToString() + ".\n");
                return false;
            }
            catch (TimeoutException e)
            {
                Console.WriteLine("A timeout exception occurred{0}", e.ToString() + ".\n");
                return false;
            }
            return true;
        }

        public bool WriteBytes(byte[] byteArray)
        {
            // Sends the array in chunks of at most 0xFFFF bytes. For 70000 bytes, 65535 are
            // written, then byteCount shrinks to 4465 and the rest follow, leaving i at 70000. An
            // empty array skips the loop and returns true.
            int byteCount = 0xFFFF;
            int i = 0;
            if(byteArray.Length < byteCount)
            {
                byteCount = byteArray.Length;
            }
            try
            {
                while(i < byteArray.Length)
                {
                    m_serialPort.Write(byteArray, i, byteCount);
                    i += byteCount;
                    if(i + byteCount > byteArray.Length)
                    {
                        byteCount = byteArray.Length - i;
                    }
                }
            }
            catch (System.InvalidOperationException e)
            {
                Console.WriteLine("A Invalid Operation exception occurred{0}", e.ToString() + ".\n");
                return false;
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("A Argument Null exception occurred{0}", e.ToString() + ".\n");
                return false;
            }
            catch (TimeoutException e)
            {
                Console.WriteLine("A timeout exception occurred{0}", e.ToString() + ".\n");
                return false;
            }
            return true;
        }
        #endregion

        #region SerialPortInterface Helper Methods
        public void readThreadEntry()
        {
            // Buffer as large as the port's read buffer, reused for every Read.
            byte[] data = new byte[m_serialPort.ReadBufferSize];
            while (keepReading)
            {
                int bytesRead = 0;
                try
                {
                    // Blocks until data arrives; bytesRead is how many bytes of data were filled.
                    bytesRead = m_serialPort.Read(data, 0, data.Length);
                    lock (receivedStringLock)
                    {
                        receivedString = ASCIIEncoding.ASCII.GetString(data, 0, bytesRead);
                        asciiString = receivedString;
                        asciiToHex(ref hexString, asciiString);

                        // Splits at the first terminator. For text "AB", then EOT, then "CD", "AB"
                        // goes to the console and receivedString keeps the EOT and "CD", which is
                        // what the form then receives.
                        if (receivedString.IndexOf(Convert.ToChar(m_terminator)) > -1) //find index of EOT/Terminator.
                        {
                            string dataFinal = receivedString.Substring(0, receivedString.IndexOf(Convert.ToChar(m_terminator)));
                            receivedString = receivedString.Substring(receivedString.IndexOf(Convert.ToChar(m_terminator)));
                            Console.WriteLine(dataFinal);
                        }
                        if (bytesRead > 0)
                        {
                            form.threadSafeAddConsoleText(receivedString);
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure before any byte was read, such as the port being closed, ends the
                    // loop. A failure after reading leaves the loop running.
                    if(bytesRead < 1)
                    {
                        keepReading = false;
                    }
                }
                
            }
            keepReading = true;
        }

        /// <summary>
        /// Blocks the caller, checking every 500 ms, until receivedString is non-empty. It then
        /// passes that text to the form once, clears it and returns.
        /// </summary>
        public void outputToSerialConsole(Form1 sender)
        {
            while(true)
            {
                lock (receivedStringLock)
                {
                    if(receivedString != "")
                    {
                        sender.updateSerialConsole(receivedString);
                        receivedString = "";
                        return;
                    }
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Appends to hexStringOut without clearing it, so HexString grows across every read.
        /// Digits are not padded: 0x41 gives "41" but 0x0A gives just "A".
        /// </summary>
        private void asciiToHex(ref string hexStringOut, string asciiStringIn)
        {
            for(int i = 0; i < asciiStringIn.Length; i++)
            {
                hexStringOut += string.Format("{0:X}", Convert.ToInt32(asciiStringIn[i]));
            }
        }
        #endregion

        #region Public Properties
        public int BaudRate
        {
            get { return m_baudRate; }
            set { m_baudRate = value; }
        }

        public int DataBits
        {
            get { return m_dataBits; }
            set { m_dataBits = value; }
        }

        public Handshake Handshake
        {
            get { return m_handshake; }
            set { m_handshake = value; }
        }

        public Parity Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public string PortName
        {
            get { return m_portName; }
            set { m_portName = value; }
        }

        public StopBits StopBits
        {
            get { return m_stopBits; }
            set { m_stopBits = value; }
        }

        /// <summary>
        /// Reads and writes through this property do not take receivedStringLock.
        /// </summary>
        public string ReceivedString
        {
            get { return receivedString; }
            set { receivedString = value; }
        }
        public string AsciiString
        {
            get { return asciiString; }
            set { asciiString = value; }
        }
        public string HexString
        {
            get { return hexString; }
            set { hexString = value; }
        }
        #endregion
    }
}
