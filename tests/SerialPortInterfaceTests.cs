/*
 * xUnit tests drive the real form and SerialPortInterface against a port pair. Each test opens the
 * device end at 9600, shows a Form1, and builds a second interface on the program end with 8 bits,
 * no parity and one stop bit, using that form's console as its output; Dispose closes all three.
 * Parallel runs are off because every test uses the same two ports. waitFor pumps the form's
 * message loop so queued console updates land, field reads private fields to reach the read
 * thread, and readDevice collects exact byte counts.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _485USBSerial.Tests
{
    /// <summary>
    /// Run under stubs/adapter: the program's end of the pair is $ADAPTER_PORT, and the tests play
    /// the device at $ADAPTER_DEVICE. Every wait gives up after five seconds.
    /// </summary>
    public class SerialPortInterfaceTests : IDisposable
    {
        readonly string port = Environment.GetEnvironmentVariable("ADAPTER_PORT");
        readonly SerialPort device = new SerialPort(Environment.GetEnvironmentVariable("ADAPTER_DEVICE"), 9600) { ReadTimeout = 5000 };
        /// <summary>
        /// The form builds its own interface, which stays closed until a test clicks Open.
        /// </summary>
        readonly Form1 form = new Form1();
        readonly SerialPortInterface serial;

        public SerialPortInterfaceTests()
        {
            device.Open();
            form.Show();
            serial = new SerialPortInterface(port, 9600, 8, Parity.None, StopBits.One, form);
        }

        public void Dispose()
        {
            serial.Close();
            form.Close();
            device.Close();
        }

        /// <summary>
        /// Controls are found by the Name strings the designer assigns.
        /// </summary>
        string console => form.Controls["consoleTextBox"].Text;

        void waitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                // The test thread owns the form, so DoEvents is what runs the BeginInvoke calls
                // queued by threadSafeAddConsoleText; without it every wait would time out.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked again after the loop so a timeout fails with the console
            // text as the message.
            Assert.True(condition(), console);
        }

        static T field<T>(object owner, string name)
        {
            // Only private instance fields are searched, so the name must match the declaration
            // exactly, such as "readThread".
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        byte[] readDevice(int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count; )
            {
                // SerialPort.Read can return fewer bytes than asked, so this loops until count
                // bytes arrive; a five-second stall throws TimeoutException.
                read += device.Read(data, read, count - read);
            }
            return data;
        }

        [Fact]
        public void FormOpensChosenPortShowsReceivedBytesClearsAndClosesWithTheWindow()
        {
            ComboBox ports = (ComboBox)form.Controls["portComboBox"];
            ports.SelectedItem = ports.Items.Cast<Device>().Single(d => d.portName == port);
            ((Button)form.Controls["openButton"]).PerformClick();
            device.Write("Hi\n");
            // Each byte is written in hex without padding: 'H' is 48, 'i' is 69 and '\n' is A,
            // giving "4869A".
            waitFor(() => console == "Hi\n" && form.Controls["hexTextBox"].Text == "4869A");

            ((Button)form.Controls["clearButton"]).PerformClick();
            device.Write("Z");
            // Only "5A" for 'Z' remains, which shows that Clear also reset HexString.
            waitFor(() => console == "Z" && form.Controls["hexTextBox"].Text == "5A");

            Thread reader = field<Thread>(field<SerialPortInterface>(form, "serialPortInterface"), "readThread");
            form.Close();
            Assert.True(reader.Join(5000));
        }

        [Fact]
        public void TextBeforeTheTerminatorGoesToStandardOutputAndTheRestToTheConsole()
        {
            TextWriter standardOutput = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.True(serial.Open());
                device.Write("ab\u0004cd");
                waitFor(() => console == "\u0004cd");
                Assert.Equal("ab" + Environment.NewLine, output.ToString());
            }
            finally
            {
                // Restoring Console.Out in finally keeps later tests from writing into this
                // StringWriter.
                Console.SetOut(standardOutput);
            }
        }

        [Fact]
        public void TextAndLargeArraysArriveWholeAtTheDevice()
        {
            Assert.True(serial.Open());
            Assert.True(serial.WriteString("hello"));
            Assert.Equal("hello", new string(readDevice(5).Select(b => (char)b).ToArray()));

            // The pattern i * 7 % 251 varies from byte to byte (for example, i = 36 gives 252 %
            // 251 = 1), so a dropped or shifted byte breaks the equality check.
            byte[] bytes = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7 % 251)).ToArray();
            byte[] received = null;
            // The device starts reading before WriteBytes so it drains the pair while the write is
            // in progress.
            Thread reader = new Thread(() => received = readDevice(bytes.Length));
            reader.Start();
            Assert.True(serial.WriteBytes(bytes));
            Assert.True(reader.Join(5000));
            Assert.Equal(bytes, received);
        }

        [Fact]
        public void ReopenAndCloseEndTheReadThreadAndANewOpenReceives()
        {
            Assert.True(serial.Open());
            Thread first = field<Thread>(serial, "readThread");
            // Opening again must stop the first read thread before it returns, because this is
            // asserted with no wait.
            Assert.True(serial.Open());
            Assert.False(first.IsAlive);
            device.Write("A");
            waitFor(() => console == "A");

            Assert.True(serial.Close());
            Assert.True(field<Thread>(serial, "readThread").Join(5000));
            Assert.True(serial.Open());
            device.Write("B");
            // Nothing clears the console between the two opens, so the new read thread's "B"
            // appends to "A".
            waitFor(() => console == "AB");
        }

        [Fact]
        public void OutputToSerialConsoleHandsTheWaitingTextOverOnce()
        {
            Assert.True(serial.Open());
            device.Write("x");
            waitFor(() => console == "x");
            // A direct call on the test thread appends right away, and afterward ReceivedString
            // must be empty.
            serial.outputToSerialConsole(form);
            waitFor(() => console == "xx");
            Assert.Equal("", serial.ReceivedString);

            // "y" arrives while "z" is being handed over; the clear after it must not lose "y".
            device.Write("z");
            waitFor(() => serial.ReceivedString == "z");
            bool sent = false;
            // The append inside outputToSerialConsole runs on this thread and raises the handler
            // before the call returns; the one-second sleep gives the read thread time to store
            // "y", and the flag limits this to the first change.
            form.Controls["consoleTextBox"].TextChanged += (s, e) => { if (!sent) { sent = true; device.Write("y"); Thread.Sleep(1000); } };
            serial.outputToSerialConsole(form);
            waitFor(() => serial.ReceivedString == "y");
        }

        [Fact]
        public void OpenAndWritesReturnFalseInsteadOfThrowing()
        {
            Assert.False(new SerialPortInterface(port + "-missing", 9600, 8, Parity.None, StopBits.One, form).Open());
            // SerialPort rejects StopBits.None, so Open fails, and both writes then return false
            // on the unopened port.
            serial.StopBits = StopBits.None;
            Assert.False(serial.Open());
            Assert.False(serial.WriteString("x"));
            Assert.False(serial.WriteBytes(new byte[] { 1 }));
        }
    }
}
