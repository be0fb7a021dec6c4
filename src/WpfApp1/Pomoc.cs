/*
 * Data holder for mail sender and receiver settings and help text; every field, the port included,
 * is a string.
 */
namespace WpfApp1
{
    public class Pomoc
    {
        public string email_sender;
        public string email_sender_host;
        public string email_sender_port;
        public string email_sender_password;
        public string email_receiver;
        public string help_text;
    }
}
