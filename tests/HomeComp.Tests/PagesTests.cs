/*
 * Tests that page text files are parsed by Parse.ToClass into Globals.dictConfigs, and that the
 * shipped data folder loads. They also test text wrapping and converting Unix seconds to a date.
 * Each test inherits TestData, which gives it a fresh temporary folder as Globals.ADDRESS and
 * clears dictConfigs. Tests run one at a time because they share this static state. The last
 * shipped-data test also loads devices, rules and alarms through their static loaders.
 */
using HomeComp.Devices;
using WpfApp1;
using WpfApplication1;
using Xunit;

namespace HomeComp.Tests
{
    public class PagesTests : TestData
    {
        [Fact]
        public void ToClass_registers_the_page_with_its_image_defaults_and_the_actions_of_each_area()
        {
            // An area line opens a region, and every action after it belongs to that region until
            // the next area line. The default_action line belongs to the page as a whole.
            Write("spotrebice/svetla/0000_Hlavni.txt",
                "img: spotrebice/svetla/01.png",
                "default_action: readThis - Světla v obýváku",
                "area: 0,100;50,0",
                "action: readThis - Zapnuto",
                "action: move - smile",
                "area: 50, 100; 100, 0",
                "action: confirm - Vypnout?",
                "end:");

            Parse.ToClass("spotrebice/svetla/0000_Hlavni.txt");

            Polozka pol = Globals.dictConfigs["spotrebice/svetla/0000_Hlavni.txt"];
            Assert.Equal("spotrebice/svetla/01.png", pol.img);
            // The destination keeps everything after the colon, including the leading space.
            Assert.Equal(" readThis - Světla v obýváku", Assert.Single(pol.ListDefaultAkcie).destination);
            // The spaces in "50, 100; 100, 0" are dropped, so it is stored as "50,100;100,0".
            // Keyword and destination are split at " - ".
            Assert.Equal(new[] { "0,100;50,0|readThis|Zapnuto", "0,100;50,0|move|smile", "50,100;100,0|confirm|Vypnout?" },
                pol.ListAkcie.Select(a => a.area + "|" + a.keyword + "|" + a.destination));
        }

        [Fact]
        public void ToClass_registers_a_page_whose_last_line_is_an_action_or_a_default_action()
        {
            // Neither file has an end: line. The entry still pending at the end of the file must
            // still be registered.
            Write("a.txt", "img: white.png", "area: 0,100;100,0", "action: readThis - Ahoj", "action: move - smile");
            Write("b.txt", "img: white.png", "area: 0,100;100,0", "action: move - smile", "default_action: readThis - Dobrý den");

            Parse.ToClass("a.txt");
            Parse.ToClass("b.txt");

            Assert.Equal(new[] { "readThis|Ahoj", "move|smile" }, ((List<Akcia>)Globals.dictConfigs["a.txt"].ListAkcie).Select(a => a.keyword + "|" + a.destination));
            Assert.Equal(" readThis - Dobrý den", Assert.Single((List<Akcia>)Globals.dictConfigs["b.txt"].ListDefaultAkcie).destination);
            // The default action goes to its own list, so b keeps just one ordinary action.
            Assert.Single((List<Akcia>)Globals.dictConfigs["b.txt"].ListAkcie);
        }

        [Fact]
        public void ToClass_takes_the_weather_city_from_the_first_line_and_skips_a_file_without_label()
        {
            // This line is split at the hyphen: "weatherCity" becomes the keyword and "Praha" the
            // destination.
            Write("weather/weather.txt", "mesto:weatherCity-Praha", "end:");
            // The line has no "name:" label, so ToClass registers no page for it.
            Write("zabava/!Info.txt", "Příběhy|pribehy");

            Parse.ToClass("weather/weather.txt");
            Parse.ToClass("zabava/!Info.txt");

            Akcia mesto = Assert.Single((List<Akcia>)Globals.dictConfigs["weather/weather.txt"].ListAkcie);
            Assert.Equal("weatherCity", mesto.keyword);
            Assert.Equal("Praha", mesto.destination);
            Assert.False(Globals.dictConfigs.ContainsKey("zabava/!Info.txt"));
        }

        [Fact]
        public void Shipped_data_loads_as_the_start_reads_it_and_the_home_page_reaches_every_page()
        {
            // Points the loaders at the shipped folder; the constructor has already cleared
            // dictConfigs.
            Globals.ADDRESS = shipped;
            // The start's scan: the root folder's files, each folder's and each subfolder's.
            foreach (string file in Directory.GetFiles(shipped, "*.txt")
                .Concat(Directory.GetDirectories(shipped).SelectMany(d => Directory.GetFiles(d, "*.txt")
                    .Concat(Directory.GetDirectories(d).SelectMany(n => Directory.GetFiles(n, "*.txt"))))))
                Parse.ToClass(Path.GetRelativePath(shipped, file).Replace('\\', '/'));

            // Before any navigation, the current file is expected to be the home page, smile.txt.
            Assert.Equal("smile.jpg", Globals.dictConfigs[Globals.ActualFile].img);
            List<Akcia> home = Globals.dictConfigs["smile.txt"].ListAkcie;
            // A move destination names a page without its extension, so ".txt" is added before the
            // lookup.
            Assert.All(home.Where(a => a.keyword == "move"), a => Assert.True(Globals.dictConfigs.ContainsKey(a.destination + ".txt"), a.destination));
            Assert.Contains(home, a => a.keyword == "confirm");
            Assert.Equal("Praha", Globals.dictConfigs["weather/weather.txt"].ListAkcie[0].destination);
            // The jokes page shows the files between the first and the last, in Windows' order.
            Assert.Equal(new[] { "!Info.txt", "01.txt", "02.txt", "03.txt", "vtipy.txt" },
                Directory.GetFiles(shipped + "vtipy", "*.txt").Select(Path.GetFileName).Order(StringComparer.OrdinalIgnoreCase));

            MyData.LoadDeviceConfigs(null);
            MyRules.LoadAllRules();
            // The alarms list is static and shared, so it is cleared before Alarms.Load.
            // Otherwise, entries from an earlier load would break the single-alarm check.
            Globals.AlarmsList.Clear();
            Alarms.Load();
            // Each of the two devices prints its label followed by an empty value.
            Assert.Equal(new[] { "Teplota: ", "Dvere: " }, MyData.devicesOC.Select(d => d.ToString()));
            Assert.Single(Globals.AlarmsList);
        }

        [Fact]
        public void Newline_breaks_at_spaces_within_the_width_and_keeps_the_text_own_breaks()
        {
            // With width 9, "jedna dva" fills exactly 9 characters and "tri" moves to the next
            // line. The text's own newline starts a new line with "styri pat". "slovodlhsie" is 11
            // characters, so it goes on its own line unbroken, followed by "x".
            Assert.Equal("jedna dva\ntri\nstyri pat\nslovodlhsie\nx", new Newline().Add("jedna dva tri\nstyri pat slovodlhsie x", 9));
        }

        [Fact]
        public void getDate_reads_unix_seconds_as_utc()
        {
            // The result is converted to UTC before comparing, so the outcome does not depend on
            // the machine's time zone.
            Assert.Equal(new DateTime(2019, 5, 9, 12, 0, 0, DateTimeKind.Utc), fun.getDate(1557403200).ToUniversalTime());
        }
    }
}
