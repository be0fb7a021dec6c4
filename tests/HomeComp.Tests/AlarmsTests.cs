/*
 * Checks that Alarms.Load skips the first line of alarm/alarm.txt and splits each other line, up
 * to its first ':', into day, time and note.
 */
using WpfApp1;
using Xunit;

namespace HomeComp.Tests
{
    public class AlarmsTests : TestData
    {
        [Fact]
        public void Load_reads_one_alarm_a_line_after_the_first_with_the_time_in_the_culture_short_form()
        {
            Write("alarm/alarm.txt",
                "den H.mm poznamka: co ukazat",
                "pondeli 7.05 Ranní léky: showImage - smile.jpg",
                "none 21.30 Večer:");
            Globals.AlarmsList.Clear();

            Alarms.Load();

            Assert.Equal(2, Globals.AlarmsList.Count);
            Alarm rano = Globals.AlarmsList[0];
            // The expected time is built with ToShortTimeString as well, so the check holds under
            // any culture.
            Assert.Equal(("pondeli", new DateTime(2000, 1, 1, 7, 5, 0).ToShortTimeString(), "Ranní léky", false), (rano.day, rano.time, rano.note, rano.done));
            Assert.Equal(("none", new DateTime(2000, 1, 1, 21, 30, 0).ToShortTimeString(), "Večer"),
                (Globals.AlarmsList[1].day, Globals.AlarmsList[1].time, Globals.AlarmsList[1].note));
        }
    }
}
