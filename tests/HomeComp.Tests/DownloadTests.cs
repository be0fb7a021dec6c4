/*
 * Checks that a category of jokes is fetched over HTTP: its info file sets the static update date
 * and index range, and its numbered files are saved into the local data folder. The test starts a
 * local HttpListener that answers from an in-memory table of paths. It then calls downloadInfo and
 * downloadFiles in the same order as the jokes timer. A category whose files the server lacks must
 * leave its folder empty.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using WpfApp1;
using Xunit;

namespace HomeComp.Tests
{
    public class DownloadTests : TestData
    {
        [Fact]
        public void A_category_downloads_its_info_and_files_and_a_missing_server_file_leaves_nothing()
        {
            var served = new Dictionary<string, string>
            {
                ["/Zabava/pribehy/!Info.txt"] = "UPDATE 2019-05-09\nNUMBERS 1-2\n",
                ["/Zabava/pribehy/1.inf"] = "Prvni\n01.txt\n",
                ["/Zabava/pribehy/2.inf"] = "Druhy\n02.txt\n",
            };
            // Binding to port 0 makes the OS pick a free port. The listener is stopped at once so
            // that HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string adress = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using HttpListener server = new HttpListener();
            server.Prefixes.Add(adress);
            server.Start();
            // Serves requests in the background until the listener stops. Paths missing from the
            // table get a 404 with no body.
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context = server.GetContext();
                    // The path is decoded before lookup, so the table's keys are written as plain
                    // text.
                    string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                    bool found = served.TryGetValue(path, out string body);
                    context.Response.StatusCode = found ? 200 : 404;
                    if (found)
                        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                    context.Response.Close();
                }
            });
            Directory.CreateDirectory(dir + "Zabava/pribehy");
            Directory.CreateDirectory(dir + "Zabava/chybi");
            // From here the address ends at the category root, and downloadFiles adds the folder
            // name and extension to it.
            adress += "Zabava/";

            // As the jokes timer fetches a category.
            vt vtip = new vt();
            vtip.downloadInfo(adress + "pribehy/!Info.txt", "Zabava/pribehy");
            // The asserts expect exactly 1.inf and 2.inf, matching the NUMBERS 1-2 line.
            vtip.downloadFiles(adress, "pribehy", ".inf");
            vtip.downloadInfo(adress + "chybi/!Info.txt", "Zabava/chybi");

            Assert.Equal(new DateTime(2019, 5, 9), WpfApp1.FileInfo.update);
            Assert.Equal((1, 2), (WpfApp1.FileInfo.FirstIDX, WpfApp1.FileInfo.LastIDX));
            // Ordinal ordering makes the comparison independent of the order the file system lists
            // names in.
            Assert.Equal(new[] { "!Info.txt", "1.inf", "2.inf" }, Directory.GetFiles(dir + "Zabava/pribehy").Select(Path.GetFileName).Order(StringComparer.Ordinal));
            Assert.Equal("Druhy\n02.txt\n", File.ReadAllText(dir + "Zabava/pribehy/2.inf"));
            Assert.Empty(Directory.GetFiles(dir + "Zabava/chybi"));
        }
    }
}
