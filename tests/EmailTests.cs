/*
 * Checks the e-mail action end to end against SMTP servers on loopback: an aiosmtpd process that
 * prints each message it accepts, or Converse's scripted server that records the client's side of
 * a login. SetAddresses stores a valid recipient, sender and server before each test creates its
 * SnaptopForm, so a test only changes what it is about. Messages are read back from the server's
 * printed output: MessagesReceived counts them and Body decodes the text part, while the balloon
 * text tells when sending ended. The cache folder from the base fixture shows whether the
 * temporary PNG stays behind.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    [TestFixture]
    public class EmailTests : Fixture
    {
        SnaptopForm snaptop;
        /// <summary>
        /// Shared with the output handler on the server's reader thread, so every use locks it.
        /// </summary>
        StringBuilder received = new StringBuilder();

        [SetUp]
        public void SetAddresses()
        {
            Settings.Default.ToEmailAddress = "you@example.org";
            Settings.Default.FromEmailAddress = "me@example.org";
            Settings.Default.MailServer = "localhost";
            snaptop = NewSnaptop();
            // Cleared per test since the builder outlives a test.
            received.Length = 0;
        }

        /// <summary>The test's own aiosmtpd on port 25, which prints each message.</summary>
        Process StartServer()
        {
            // -n keeps aiosmtpd from changing user and -l sets the listen address, loopback port
            // 25, where the stored "localhost" server points.
            ProcessStartInfo info = new ProcessStartInfo("aiosmtpd", "-n -l 127.0.0.1:25");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process server = Process.Start(info);
            // Each printed line arrives on another thread, hence the lock.
            server.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            Ui.WaitFor(() => false, 1000);
            return server;
        }

        string Received()
        {
            lock (received) return received.ToString();
        }

        int MessagesReceived()
        {
            // aiosmtpd prints a MESSAGE FOLLOWS marker before each message, so the part count
            // minus one is the message count: two markers give three parts and 2.
            return Received().Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None).Length - 1;
        }

        void Mail()
        {
            Ui.Get<ToolStripMenuItem>(snaptop, "mailToolStripMenuItem").PerformClick();
        }

        /// <summary>The text of the message that aiosmtpd printed, decoded.</summary>
        static string Body(string message)
        {
            // The text part is the one marked charset=utf-8; its base64 starts after the next
            // blank line and ends at the blank line after that. With no such part the -1 start
            // makes the next search throw and the test fails.
            int start = message.IndexOf("charset=utf-8");
            start = message.IndexOf("\n\n", start) + 2;
            string base64 = message.Substring(start, message.IndexOf("\n\n", start) - start);
            // FromBase64String skips the line breaks inside the base64; a leading byte order mark
            // is trimmed.
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64)).TrimStart('\uFEFF');
        }

        [Test]
        public void SendsTheScreenshotAndRemovesTheTemporaryFile()
        {
            using (Process server = StartServer())
            {
                Mail();
                // The sent balloon shows that sending ended; only then is the server stopped and
                // its output read.
                Assert.IsTrue(Ui.WaitFor(() => Ui.Balloon() == Resources.ScreenshotSent, 15000), "no sent balloon");
                server.Kill();
            }
            string message = Received();
            StringAssert.Contains("To: you@example.org", message);
            StringAssert.Contains("From: \"me@example.org\" <me@example.org>", message);
            StringAssert.Contains("Subject: Screenshot ", message);
            StringAssert.Contains("name=Snaptop_", message);
            StringAssert.Contains(".png", message);
            // The body is the resource text with the sender filled in, a blank line and the
            // credits.
            Assert.AreEqual(String.Format(Resources.Body, "me@example.org") + Environment.NewLine + Environment.NewLine + Resources.Credits, Body(message));
            Assert.AreEqual(0, CachedFiles().Length, "the temporary PNG stays");
        }

        [Test]
        public void InvalidSettingsShowTheirMessageAndOfferTheSettings()
        {
            // Four cases in parallel arrays: empty and address-less recipients, a sender without
            // @, and an empty server, each with the message it must raise.
            string[] to = { "", "nobody", "you@example.org", "you@example.org" };
            string[] from = { "me@example.org", "me@example.org", "me", "me@example.org" };
            string[] server = { "localhost", "localhost", "localhost", "" };
            string[] messages = { Resources.InvalidDestinationEmail, Resources.InvalidDestinationEmail,
                Resources.InvalidSenderEmail, Resources.InvalidMailServer };
            for (int i = 0; i < to.Length; i++)
            {
                Settings.Default.ToEmailAddress = to[i];
                Settings.Default.FromEmailAddress = from[i];
                Settings.Default.MailServer = server[i];
                bool emailTab = false;
                Ui.Answering<SettingsForm>(settings =>
                {
                    // Index 1 is the tab the e-mail fields must open on.
                    emailTab = Ui.Get<TabControl>(settings, "tabControl1").SelectedIndex == 1;
                    Ui.Click(settings, "cancelButton");
                }, () => Ui.AnsweringBox(box =>
                {
                    // The box text must start with the reason, a newline and the offer to open the
                    // settings; Yes accepts it.
                    StringAssert.StartsWith(messages[i] + "\n" + Resources.OpenSettingsWindow,
                        Ui.Get<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.Yes;
                }, Mail));
                Assert.IsTrue(emailTab, "the settings open on the e-mail tab");
                // Answered No, the same check must end without the settings and, like the Yes
                // case, without any file in the cache.
                Ui.AnsweringBox(box => box.DialogResult = DialogResult.No, Mail);
                Assert.AreEqual(0, CachedFiles().Length);
            }
        }

        [Test]
        public void EnteredMessageGoesToTheEnteredRecipient()
        {
            // The stored recipient is empty, so the one entered in the message form must be used.
            Settings.Default.EnterMessage = true;
            Settings.Default.ToEmailAddress = "";
            using (Process server = StartServer())
            {
                // A cancelled message form must send nothing; the count of one at the end proves
                // it.
                Ui.Answering<MessageForm>(form => Ui.Click(form, "cancelButton"), Mail);
                Ui.Answering<MessageForm>(form =>
                {
                    Ui.Get<TextBox>(form, "toTextBox").Text = "other@example.org";
                    Ui.Get<TextBox>(form, "messageTextBox").Text = "Look at this";
                    Ui.Click(form, "okButton");
                }, Mail);
                Assert.IsTrue(Ui.WaitFor(() => Ui.Balloon() == Resources.ScreenshotSent, 15000), "no sent balloon");
                server.Kill();
            }
            string message = Received();
            Assert.AreEqual(1, MessagesReceived());
            StringAssert.Contains("To: other@example.org", message);
            // The entered text replaces the resource body; the credits still follow a blank line.
            Assert.AreEqual("Look at this" + Environment.NewLine + Environment.NewLine + Resources.Credits, Body(message));
        }

        [Test]
        public void AnnouncementNamesTheRecipientAndCancelSendsNothing()
        {
            Settings.Default.ShowNotification = true;
            using (Process server = StartServer())
            {
                string announced = null;
                // A cancelled announcement must be followed by a SendCanceled box; its label must
                // name the stored recipient.
                Ui.AnsweringBox(box =>
                {
                    Assert.AreEqual(Resources.SendCanceled, Ui.Get<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.OK;
                }, () => Ui.Answering<AnnounceForm>(form =>
                {
                    announced = Ui.Get<Label>(form, "messageLabel").Text;
                    Ui.Click(form, "cancelButton");
                }, Mail));
                StringAssert.Contains("you@example.org", announced);
                Ui.Answering<AnnounceForm>(form => Ui.Click(form, "okButton"), Mail);
                Assert.IsTrue(Ui.WaitFor(() => Ui.Balloon() == Resources.ScreenshotSent, 15000), "no sent balloon");
                server.Kill();
            }
            Assert.AreEqual(1, MessagesReceived());
        }

        /// <summary>
        ///  Plays a server that asks for a login on port, and records what the client says.
        /// </summary>
        static string Converse(int port, Action send)
        {
            // Listening starts before send runs, so the client finds the server waiting.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            StringBuilder said = new StringBuilder();
            listener.BeginAcceptTcpClient(result =>
            {
                using (TcpClient client = listener.EndAcceptTcpClient(result))
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()))
                {
                    writer.AutoFlush = true;
                    writer.Write("220 localhost\r\n");
                    string line;
                    // EHLO gets AUTH LOGIN offered; a later line gets 334 while said holds at most
                    // three lines, so the AUTH command and the user name get 334 and the fourth
                    // line, the password, gets 535 and ends the talk. STARTTLS gets 535 at once,
                    // and 1000 characters end any longer talk.
                    while ((line = reader.ReadLine()) != null && said.Length < 1000)
                    {
                        lock (said) said.AppendLine(line);
                        if (line.StartsWith("EHLO")) writer.Write("250-localhost\r\n250 AUTH LOGIN\r\n");
                        else if (!line.StartsWith("STARTTLS") && said.ToString().Split('\n').Length < 5) writer.Write("334 \r\n");
                        else { writer.Write("535 no\r\n"); break; }
                    }
                }
            }, null);
            Ui.CloseBalloons();
            send();
            // The error balloon marks the client's end; the listener stops either way before the
            // assert, so the port is free for the next call.
            bool ended = Ui.WaitFor(() => Ui.Balloon() != null, 15000);
            listener.Stop();
            Assert.IsTrue(ended, "no error balloon");
            lock (said) return said.ToString();
        }

        [Test]
        public void LoginUsesTheStoredPasswordAndSslUsesPort587()
        {
            Settings.Default.UseAuthentication = true;
            Settings.Default.UserName = "me";
            // The password is stored encrypted with the program's TripleDES key and IV, so the
            // client must decrypt it to log in.
            Settings.Default.Password = new SymmetricCryptography<TripleDESCryptoServiceProvider>(
                Program.CryptoKey, Program.CryptoIV).Encrypt("geheim");
            string said = Converse(25, Mail);
            // AUTH LOGIN sends the password base64-coded; the text is matched without trailing =
            // padding.
            StringAssert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("geheim")).TrimEnd('='), said);
            // The 535 makes sending fail, and the balloon must show the exception.
            StringAssert.Contains("Exception", Ui.Balloon());
            Settings.Default.UseSSL = true;
            // With SSL the client must go to port 587, and its first line must be EHLO.
            StringAssert.StartsWith("EHLO", Converse(587, Mail));
        }
    }
}
