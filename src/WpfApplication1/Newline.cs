using System.Text;

namespace WpfApplication1
{
    public class Newline
    {
        /// <summary>
        /// Breaks the text into lines of at most width characters at spaces, keeping its own line
        /// breaks. A word longer than width stands on a line of its own.
        /// </summary>
        public string Add(string text, int width)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string odstavec in text.Replace("\r", string.Empty).Split('\n'))
            {
                int dlzka = -1;
                foreach (string slovo in odstavec.Split(' '))
                {
                    if (dlzka >= 0 && dlzka + 1 + slovo.Length > width)
                    {
                        sb.Append('\n');
                        dlzka = -1;
                    }
                    if (dlzka >= 0)
                        sb.Append(' ');
                    sb.Append(slovo);
                    dlzka += 1 + slovo.Length;
                }
                sb.Append('\n');
            }
            return sb.ToString(0, sb.Length - 1);
        }
    }
}
