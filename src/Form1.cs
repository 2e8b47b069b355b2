/*
 * Builds a settings window for one serial port and relays what arrives on it. The constructor
 * fills the combo boxes with the machine's port names (wrapped in Device), common baud rates, data
 * bits and the Parity, StopBits and Handshake enum values, and defaults to 9600, 8 bits, no
 * parity, one stop bit and no handshake. Open copies the chosen values onto one shared
 * SerialPortInterface and opens it, and both Close and the window closing close it. Received text
 * reaches the window through threadSafeAddConsoleText, while Send and Send file write text or a
 * file's bytes and report a false result.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace _485USBSerial
{
    public partial class Form1 : Form
    {
        private SerialPortInterface serialPortInterface;

        public Form1()
        {
            InitializeComponent();
            foreach (string name in SerialPort.GetPortNames())
            {
                portComboBox.Items.Add(new Device(name));
            }
            // Items are boxed ints, so setting SelectedItem to 9600 below matches by value, and
            // the int casts in openButton_Click succeed.
            baudRateComboBox.Items.AddRange(new object[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 });
            dataBitsComboBox.Items.AddRange(new object[] { 5, 6, 7, 8 });
            parityComboBox.Items.AddRange(Enum.GetValues(typeof(Parity)).Cast<object>().ToArray());
            stopBitsComboBox.Items.AddRange(Enum.GetValues(typeof(StopBits)).Cast<object>().ToArray());
            handshakeComboBox.Items.AddRange(Enum.GetValues(typeof(Handshake)).Cast<object>().ToArray());
            // With no ports found, nothing is selected and SelectedItem stays null.
            if (portComboBox.Items.Count > 0)
            {
                portComboBox.SelectedIndex = 0;
            }
            baudRateComboBox.SelectedItem = 9600;
            dataBitsComboBox.SelectedItem = 8;
            parityComboBox.SelectedItem = Parity.None;
            stopBitsComboBox.SelectedItem = StopBits.One;
            handshakeComboBox.SelectedItem = Handshake.None;

            serialPortInterface = new SerialPortInterface(this);
        }

        /// <summary>
        /// Appends text to the console from any thread and refreshes the hex view. BeginInvoke does
        /// not wait, so the read thread never waits for the window.
        /// </summary>
        public void threadSafeAddConsoleText(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(threadSafeAddConsoleText), text);
                return;
            }
            consoleTextBox.AppendText(text);
            // The whole hex box is replaced from HexString on every append, so resetting HexString
            // in clearButton_Click restarts the hex view.
            hexTextBox.Text = serialPortInterface.HexString;
        }

        public void updateSerialConsole(string text)
        {
            threadSafeAddConsoleText(text);
        }

        private void portComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows each Device in the list by its portName field.
            e.Value = ((Device)e.ListItem).portName;
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            // The null-conditional leaves PortName null when no port is selected instead of
            // throwing here.
            serialPortInterface.PortName = ((Device)portComboBox.SelectedItem)?.portName;
            serialPortInterface.BaudRate = (int)baudRateComboBox.SelectedItem;
            serialPortInterface.DataBits = (int)dataBitsComboBox.SelectedItem;
            serialPortInterface.Parity = (Parity)parityComboBox.SelectedItem;
            serialPortInterface.StopBits = (StopBits)stopBitsComboBox.SelectedItem;
            serialPortInterface.Handshake = (Handshake)handshakeComboBox.SelectedItem;
            // Open reports failure by returning false rather than throwing, so the message box is
            // the only failure path.
            if (!serialPortInterface.Open())
            {
                MessageBox.Show("The port could not be opened.");
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            serialPortInterface.Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the port here is what ends the read thread when the window goes away; the
            // tests expect that thread to finish within five seconds.
            serialPortInterface.Close();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            consoleTextBox.Clear();
            hexTextBox.Clear();
            // Without resetting HexString, the next received text would bring the old hex back
            // through threadSafeAddConsoleText.
            serialPortInterface.HexString = "";
        }

        private void readButton_Click(object sender, EventArgs e)
        {
            // A background thread keeps the window responsive during the hand-over and does not
            // keep the process alive when the window closes.
            Thread thread = new Thread(() => serialPortInterface.outputToSerialConsole(this));
            thread.IsBackground = true;
            thread.Start();
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            if (!serialPortInterface.WriteString(sendTextBox.Text))
            {
                MessageBox.Show("Nothing was sent.");
            }
        }

        private void sendFileButton_Click(object sender, EventArgs e)
        {
            // The && means the file is read and sent only after the dialog returns OK.
            if (openFileDialog.ShowDialog() == DialogResult.OK
                && !serialPortInterface.WriteBytes(File.ReadAllBytes(openFileDialog.FileName)))
            {
                MessageBox.Show("Nothing was sent.");
            }
        }
    }
}
