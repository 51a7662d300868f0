/*
 * Runs each library helper once and prints its output, then logs one exception and sends one mail
 * through the SMTP host and port given on the command line.
 */
using System;
using System.IO;
using System.Net.Mail;
using Org.Utils;

public class Note
{
    public string Text { get; set; }
}

// Usage: Example <smtp-host> <smtp-port>
public static class Program
{
    public static void Main(string[] args)
    {
        // The tests expect 90 to print as 1.50 min(s), so this int is read as seconds, and 5400 is
        // 90 minutes.
        Console.WriteLine("Elapsed: " + ElapseHelper.ToString(5400));
        Console.WriteLine("Elapsed: " + ElapseHelper.ToString(DateTime.Now.AddDays(-10)));
        Console.WriteLine("Elapsed: " + ElapseHelper.ToString(new DateTime(2020, 1, 1), new DateTime(2020, 3, 1)));
        Console.WriteLine("SHA-1: " + Encryption.Encode("secret"));
        Console.WriteLine("HTML: " + HtmlHelper.WhiteSpaceToHtml("one" + Environment.NewLine + "two"));

        var json = new JsonData<Note>(new Note { Text = "hello" });
        Console.WriteLine("JSON: " + json.Serialize(true) + " -> " + json.Deserialize(json.Serialize()).Text);
        var xml = new XmlData<Note>(new Note { Text = "hello" });
        Console.WriteLine("XML: " + xml.Serialize(true) + " -> " + xml.Deserialize(xml.Serialize()).Text);

        // The using block disposes the logger before the log file is read back below.
        using (Logger log = new Logger())
            log.Write(new Exception("example entry"), "Example");
        Console.WriteLine("Log: " + File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "application.log"));

        using (MailHelper mail = new MailHelper())
        {
            // args must hold a host and a port that int.Parse accepts, and this client replaces
            // the helper's default server.
            mail.ExchangeServer = new SmtpClient(args[0], int.Parse(args[1]));
            Console.WriteLine("Mail sent: " + mail.SendMail(new MailMessage("from@example.org", "to@example.org", "Example", "Hello")));
        }
    }
}
