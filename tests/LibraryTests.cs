/*
 * xUnit tests that pin the helper library's output strings and round-trip the JSON and XML
 * wrappers. They also check log rotation in a temporary directory, and check mail delivery and
 * failure logging against a local SMTP server or a closed port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Xml;
using netDumbster.smtp;
using Org.Utils;
using Xunit;

public class Item
{
    public string Name { get; set; }
    public int Count { get; set; }
}

public class LibraryTests
{
    [Fact]
    public void ElapseHelperOverloads()
    {
        // The int overload takes seconds, so 90 is 1.5 minutes. A lone DateTime and a null end
        // both measure up to the current time.
        Assert.Equal("1.50 min(s)", ElapseHelper.ToString(90));
        Assert.Equal("2.00 hour(s)", ElapseHelper.ToString(DateTime.Now.AddHours(-2)));
        Assert.Equal("3.00 day(s)", ElapseHelper.ToString(DateTime.Now.AddDays(-3), null));
    }

    /// <summary>
    /// Each case starts at a fixed date, so the boundaries show which unit is chosen: 59 minutes
    /// stays in minutes and 60 becomes hours. 2160 minutes is 1.5 days, 14 days is 2 weeks, and 45
    /// days is 1.5 months, which fits a 30-day month.
    /// </summary>
    [Theory]
    [InlineData(59, "59.00 min(s)")]
    [InlineData(60, "1.00 hour(s)")]
    [InlineData(36 * 60, "1.50 day(s)")]
    [InlineData(14 * 24 * 60, "2.00 week(s)")]
    [InlineData(45 * 24 * 60, "1.50 month(s)")]
    public void ElapseHelperUnits(int minutes, string expected)
    {
        DateTime start = new DateTime(2020, 1, 1);
        Assert.Equal(expected, ElapseHelper.ToString(start, start.AddMinutes(minutes)));
    }

    [Fact]
    public void EncodeGivesSha1Hex()
    {
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Encryption.Encode("abc"));
    }

    [Fact]
    public void WhiteSpaceToHtml()
    {
        Assert.Equal("a<br />b", HtmlHelper.WhiteSpaceToHtml("a" + Environment.NewLine + "b"));
        // Null input comes back as null instead of throwing.
        Assert.Null(HtmlHelper.WhiteSpaceToHtml(null));
        Assert.Equal("", HtmlHelper.WhiteSpaceToHtml(""));
    }

    [Fact]
    public void JsonDataRoundTrip()
    {
        var data = new JsonData<Item>(new Item { Name = "x", Count = 2 });
        Assert.Equal("{\"Name\":\"x\",\"Count\":2}", data.Serialize());
        Assert.Equal(data.Serialize(), data.Serialize(false));
        // Passing true wraps the plain JSON in an object under a data key, while false gives the
        // same text as the parameterless call.
        Assert.Equal("{ \"data\":{\"Name\":\"x\",\"Count\":2} }", data.Serialize(true));
        Item back = data.Deserialize(data.Serialize());
        Assert.Equal("x", back.Name);
        Assert.Equal(2, back.Count);
    }

    [Fact]
    public void XmlDataRoundTrip()
    {
        var data = new XmlData<Item>(new Item { Name = "x", Count = 2 });
        string xml = data.Serialize();
        Assert.Contains("<Name>x</Name>", xml);
        Assert.Equal(xml, data.Serialize(false));
        var doc = new XmlDocument();
        // The wrapped form must load as well-formed XML, with a data root around the Item element.
        doc.LoadXml(data.Serialize(true));
        Assert.Equal("x", doc.SelectSingleNode("/data/Item/Name").InnerText);
        Item back = data.Deserialize(xml);
        Assert.Equal("x", back.Name);
        Assert.Equal(2, back.Count);
    }

    [Fact]
    public void LoggerWritesAndMovesLargeFileAside()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        using (Logger log = new Logger())
        {
            log.Write(dir, new Exception("first", new Exception("inner")), "src1");
            string text = File.ReadAllText(Path.Combine(dir, "application.log"));
            Assert.Contains("src1", text);
            Assert.Contains("first", text);
            Assert.Contains("inner", text);

            // A limit of zero makes the next Write move the existing file aside. The old entries
            // land in a file whose name ends in twelve digits and .log, and the new
            // application.log holds only the second entry.
            log.MaxFileSize = 0;
            log.Write(dir, new Exception("second"), "src2");
        }
        string moved = Directory.GetFiles(dir).Single(f => !f.EndsWith("application.log"));
        Assert.Matches(@"\d{12}\.log$", moved);
        Assert.Contains("first", File.ReadAllText(moved));
        Assert.DoesNotContain("first", File.ReadAllText(Path.Combine(dir, "application.log")));
    }

    [Fact]
    public void SendMailDeliversMessage()
    {
        using (SimpleSmtpServer server = SimpleSmtpServer.Start())
        using (MailHelper mail = new MailHelper())
        {
            // The default client carries credentials for user tester. It is replaced with one
            // pointing at the local test server.
            Assert.Equal("tester", ((NetworkCredential)mail.ExchangeServer.Credentials).UserName);
            mail.ExchangeServer = new SmtpClient("localhost", server.Configuration.Port);
            Assert.True(mail.SendMail(new MailMessage("a@example.org", "b@example.org", "Hello", "Body")));
            Assert.Equal("Hello", server.ReceivedEmail.Single().Subject);
        }
    }

    [Fact]
    public void SendMailFailureIsLogged()
    {
        // Binding to port 0 picks a free port, and stopping the listener leaves that port closed,
        // so the send below cannot connect.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "application.log");
        // Deleting the file first means the assertion only sees the entry written by this failed
        // send.
        File.Delete(logFile);
        using (MailHelper mail = new MailHelper())
        {
            mail.ExchangeServer = new SmtpClient("localhost", port);
            Assert.False(mail.SendMail(new MailMessage("a@example.org", "b@example.org", "Lost", "Body")));
        }
        Assert.Contains("MailHelper : SendMail", File.ReadAllText(logFile));
    }
}
