/*
 * Sends mail through an SMTP client made on construction for a fixed host on port 25, with
 * credentials read from the SmtpUser and SmtpPassword app settings. SendMail reports success as a
 * bool and logs send failures through Logger instead of throwing. Dispose releases the client.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Mail;

namespace Org.Utils
{
    public class MailHelper : IDisposable
    {
        private SmtpClient _Exch;

        public MailHelper()
        {
            ExchangeServer = new SmtpClient("mail-01.corp.example");
            // Turned off so the configured user and password are what the server receives.
            ExchangeServer.UseDefaultCredentials = false;
            ExchangeServer.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["SmtpUser"], ConfigurationManager.AppSettings["SmtpPassword"]);
            ExchangeServer.Port = 25;
        }

        /// <summary>
        /// Settable, so a replacement client is what SendMail uses and Dispose disposes.
        /// </summary>
        public SmtpClient ExchangeServer
        {
            get { return _Exch; }
            set { _Exch = value; }
        }

        public bool SendMail(MailMessage email)
        {
            try
            {
                ExchangeServer.Send(email);
                return true;
            }
            catch (Exception e)
            {
                // The failure goes to the log in the application base directory, then the method
                // falls through to return false.
                using (Logger log = new Logger())
                    log.Write(e, "Org.Utils.MailHelper : SendMail(MailMessage email);");
            }
            return false;
        }

        public void Dispose()
        {
            ExchangeServer.Dispose();
        }
    }
}
