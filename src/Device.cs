/*
 * Holds the identifying details of one serial device: port name, numeric handle, manufacturer,
 * product and serial number, plus vendor and product id strings. The public lower-case fields and
 * the capitalised properties use separate storage, so a value set through one is not seen through
 * the other. The constructors fill only the fields.
 */
namespace _485USBSerial
{
    public class Device
    {
        private string m_portName;
        private string m_pid;
        private string m_vid;
        private string m_manufacturer;
        private string m_product;
        private string m_serialNumber;

        public string portName;
        /// <summary>
        /// Stays 0 unless the five-argument constructor supplies a handle.
        /// </summary>
        public int handle = 0;
        public string manufacturer;
        public string product;
        public string serialNumber;

        public Device(string portName, int handle, string manufacturer, string product, string serialNumber)
        {
            this.portName = portName;
            this.handle = handle;
            this.manufacturer = manufacturer;
            this.product = product;
            this.serialNumber = serialNumber;
        }

        /// <summary>
        /// Sets only the portName field, so handle stays 0 and the other fields stay null.
        /// </summary>
        public Device(string portName)
        {
            this.portName = portName;
        }

        public Device()
        {

        }

        #region Properties
        /// <summary>
        /// Vid and Pid have no matching field or constructor argument, so they are null until
        /// assigned here.
        /// </summary>
        public string Vid
        {
            get { return m_vid; }
            set { m_vid = value; }
        }

        public string Pid
        {
            get { return m_pid; }
            set { m_pid = value; }
        }

        public string Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        public string Product
        {
            get { return m_product; }
            set { m_product = value; }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public string PortName
        {
            get { return m_portName; }
            set { m_portName = value; }
        }
        #endregion
    }
}
