/*
 * Holds three public string fields, intro, text and obrazok, with no logic.
 */
namespace WpfApp1
{
    public class Server
    {
        public string intro;
        public string text;
        public string obrazok;
    }
}
