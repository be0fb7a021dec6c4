using System.Collections.Concurrent;

namespace HomeComp.Devices
{
    /// <summary>
    /// Lines from the devices: the port's thread adds them, the UI thread takes them.
    /// </summary>
    public class MyInQueue
    {
        private static readonly ConcurrentQueue<string> fronta = new ConcurrentQueue<string>();

        public static void Add(string line)
        {
            fronta.Enqueue(line);
        }

        /// <summary>
        /// Hands each queued line to MyCmds, in the order received.
        /// </summary>
        public static void FromQueue()
        {
            string line;
            while (fronta.TryDequeue(out line))
                MyCmds.Process(line);
        }
    }
}
