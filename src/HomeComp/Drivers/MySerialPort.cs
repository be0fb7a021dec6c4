using System;
using System.IO.Ports;
using HomeComp.Devices;

namespace HomeComp.Drivers
{
    /// <summary>
    /// The serial port the devices talk on. Each text line received goes into MyInQueue.
    /// </summary>
    public class MySerialPort
    {
        private static SerialPort port;

        /// <summary>
        /// Text received after the last full line.
        /// </summary>
        private static string zvysok = string.Empty;

        /// <summary>
        /// A port that cannot be opened is written to the console, and the program goes on
        /// without it.
        /// </summary>
        public static void Start(string portName)
        {
            try
            {
                port = new SerialPort(portName);
                port.DataReceived += OnDataReceived;
                port.Open();
            }
            catch (Exception e)
            {
                Console.WriteLine("SERIAL PORT " + portName + " NOT OPENED: " + e.Message);
            }
        }

        /// <summary>
        /// Runs on the port's own thread.
        /// </summary>
        private static void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            zvysok += port.ReadExisting();
            int koniec;
            while ((koniec = zvysok.IndexOf('\n')) >= 0)
            {
                MyInQueue.Add(zvysok.Substring(0, koniec).TrimEnd('\r'));
                zvysok = zvysok.Substring(koniec + 1);
            }
        }
    }
}
