using WpfApp1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HomeComp.Tests
{
    /// <summary>
    /// A fresh data folder for each test, set as Globals.ADDRESS.
    /// </summary>
    public abstract class TestData : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "homecomp-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        /// <summary>
        /// The data folder shipped with the program.
        /// </summary>
        protected static readonly string shipped = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/HomeCompWin/Data/"));

        protected TestData()
        {
            Directory.CreateDirectory(dir);
            Globals.ADDRESS = dir;
            Globals.dictConfigs.Clear();
        }

        protected void Write(string name, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dir + name));
            File.WriteAllLines(dir + name, lines);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }
    }
}
