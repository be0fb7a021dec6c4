/*
 * Downloads an index file, reads its update time and an index range into the static FileInfo, then
 * fetches one file per index into a local Zabava subfolder. downloadInfo must run before
 * downloadFiles, since the loop bounds come from FileInfo.FirstIDX and LastIDX. Errors in
 * downloading or parsing are caught and only logged or dropped.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Net;

namespace WpfApp1
{
    class vt
    {
 
        public void parseToFileInfo(String address)
        {
            
            string[] txt = File.ReadAllLines(address);
            // The first line must contain "UPDATE " followed by a date. The second must contain
            // "NUMBERS " followed by two integers joined by a hyphen: "NUMBERS 12 - 340" gives 12
            // and 340 once spaces are removed.
            FileInfo.update = DateTime.Parse(txt[0].Split(new string[] { "UPDATE " }, StringSplitOptions.None)[1]);
            String numbers = txt[1].Split(new string[] { "NUMBERS " }, StringSplitOptions.None)[1].Replace(" ", string.Empty);
            FileInfo.FirstIDX = int.Parse(numbers.Split('-')[0]);
            FileInfo.LastIDX = int.Parse(numbers.Split('-')[1]);
            FileInfo.updated = DateTime.Now;
        }

        public void downloadInfo(String address, String destination)
        {
             using(WebClient client = new WebClient())
            {
                try
                {
                    String address_file = client.DownloadString(address);
                    // The index file is saved as !Info.txt in the destination folder under
                    // Globals.ADDRESS and then parsed from disk.
                    String path_to_folder = Path.Combine(Globals.ADDRESS, destination, "!Info.txt");
                    client.DownloadFile(address, path_to_folder);
                    parseToFileInfo(path_to_folder);
                    
                }
                catch
                {
                    Console.WriteLine("NEVYDALO STIAHNUT VTIPY");
                }
            }
        }

        public void downloadFiles(String address, String zlozka, String koncovka)
        {
            
            // A failed download is dropped, and the indices after it are still fetched.
            try
            {
                String szDestinationFilePath;
                using WebClient client = new WebClient();
                // Both ends of the range are included.
                for(int i = FileInfo.FirstIDX; i <= FileInfo.LastIDX; i++)
                {
                    szDestinationFilePath = i.ToString();
                    // Three-digit indices get one leading zero, so 42 stays "42" and 123 becomes
                    // "0123"; four-digit ones are unchanged.
                    if (i.ToString().Length == 3)
                    {
                        szDestinationFilePath = "0" + i.ToString();
                    }
                    String FolderAddress = Path.Combine(Globals.ADDRESS, "Zabava/"+zlozka, szDestinationFilePath + koncovka);
                    String WebAddress = Path.Combine(address, zlozka, szDestinationFilePath + koncovka);
                    try
                    {
                        client.DownloadFile(WebAddress, FolderAddress);
                    }
                    catch
                    {
                    }
                }
                

            }
            catch
            {

            }

        }
    }
}
