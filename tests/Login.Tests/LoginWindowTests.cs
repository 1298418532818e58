/*
 * Drives LoginWindow through its private members by reflection. NewWindow builds a window with the
 * first zh-CN server already chosen, and Receive hands it a message as if its connection had
 * delivered one, so a test can play a server's replies in order. The first test checks the fields
 * the window passes on after a successful login. The second uses a local Listener to count captcha
 * requests, while a timer reads and closes the message box that a refused login opens.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JALRITIA;
using JALRITIA.DORVITEC.Login;
using JALRITIA.Net;
using JALRITIA.Utils;
using Message = JALRITIA.Net.Message;
using PRINETOR;
using Xunit;

namespace Login.Tests
{
    public class LoginWindowTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>A window with the shipped zh-CN server selected, as after the language and server choice.</summary>
        private static LoginWindow NewWindow()
        {
            var window = new LoginWindow(ImagesReader.NewInstance("none.ss"), null);
            // Reading Handle forces the native window to be created before any control is set or
            // any message is delivered.
            IntPtr handle = window.Handle;
            object server = ((Array)typeof(LoginWindow).Assembly.GetType("JALRITIA.DORVITEC.Login.ServerAddress")
                .GetMethod("Load").Invoke(null, new object[] { "zh-CN" })).GetValue(0);
            // Both the private selection and the services combo are set, so code that reads either
            // one sees the same server.
            typeof(LoginWindow).GetField("_selectLoginAddress", Private).SetValue(window, server);
            var services = (ComboBox)Field(window, "services");
            services.Items.Add(server);
            services.SelectedItem = server;
            typeof(LoginWindow).GetProperty("Locale").SetValue(window, "zh-CN");
            return window;
        }

        private static object Field(LoginWindow window, string name)
        {
            return typeof(LoginWindow).GetField(name, Private).GetValue(window);
        }

        private static void Receive(LoginWindow window, Message message)
        {
            // The sender is null and the first event value is an arbitrary "s"; only the Message
            // carries test data.
            typeof(LoginWindow).GetMethod("ClientDataReceived", Private)
                .Invoke(window, new object[] { null, new DataEventArgs<string, Message>("s", message) });
        }

        private static Message Reply(string type, int code)
        {
            var message = new Message();
            message.Header.SetString("35", type).SetInt("749", code);
            return message;
        }

        [Fact]
        public void LoginReplyBecomesTheTradeClientsSixteenFields()
        {
            var window = NewWindow();
            window.LoginUserId = "demo";
            ((TextBox)Field(window, "password")).Text = "123456";
            var quote = Reply("12", 0);
            quote.NewRow().SetString("1", "127.0.0.1").SetString("2", "17004");
            var login = Reply("2", 0);
            // Header 52 is the current time, and the test later requires field 15 to be within one
            // minute's ticks of zero.
            login.Header.SetDate("52", DateTime.Now).SetString("49", "0001");
            login.NewRow().SetString("1", "T1").SetString("2", "1001").SetString("3", "127.0.0.1").SetString("4", "17003")
                .SetString("5", "20240102").SetString("6", "20240101");

            Receive(window, quote);
            Receive(window, login);

            Assert.True(window.Success);
            // LaunchArguments is private and static; its result is Base64 text of NUL-separated
            // fields.
            string args = (string)typeof(LoginWindow).Assembly.GetType("JALRITIA.DORVITEC.Login.Program")
                .GetMethod("LaunchArguments", Private).Invoke(null, new object[] { window });
            // As the trade client's Program splits and reads them; the password goes on its standard input instead.
            string[] f = Coder64.Decode(args).Split(new string[] { "\0" }, StringSplitOptions.None);
            Assert.Equal(16, f.Length);
            Assert.Equal(new[] { "T1", "1001", "demo", "127.0.0.1", "17003", "127.0.0.1", "17004", "zh-CN", "", "127.0.0.1", "17002" },
                f.Take(11));
            // Fields 12 to 14 come from header 49 and from row fields 5 and 6 of the login reply.
            Assert.Equal(new[] { "0001", "20240102", "20240101" }, f.Skip(12).Take(3));
            Assert.Equal(1001, long.Parse(f[1]));
            IPAddress.Parse(f[3]);
            IPAddress.Parse(f[5]);
            Assert.InRange(Math.Abs(long.Parse(f[15])), 0, TimeSpan.TicksPerMinute);
        }

        [Fact]
        public void RefusedLoginShowsTheErrorTextAndAsksForANewCaptcha()
        {
            int captchas = 0;
            // Port 0 lets the system pick a free port, which is read back through server.Port.
            var server = new Listener(IPAddress.Loopback, 0);
            server.DataReceived += (s, e) => { if (e.Data2.Header.GetString("35") == "3") Interlocked.Increment(ref captchas); };
            server.Start();
            var window = NewWindow();
            typeof(LoginWindow).GetMethod("InitClient", Private).Invoke(window, null);
            ((Client)Field(window, "client")).Connect(IPAddress.Loopback, server.Port, "");
            // The window asks for a captcha once connected, so a count of 1 shows that the
            // connection is up.
            Pump(() => captchas == 1);
            string shown = null;
            // The refusal opens a modal box inside Receive. The timer's ticks still run in that
            // box's message loop, where they record its texts and close it, so Receive can return.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window);
                if (box == null) return;
                shown = string.Join("|", box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text));
                box.Close();
            };
            timer.Start();
            var error = Reply("2", 10002);
            error.NewRow().SetString("1", "请检查用户名和密码");

            Receive(window, error);
            timer.Stop();

            Assert.False(window.Success);
            Assert.Contains("登录失败:用户名或密码错误\r\n请检查用户名和密码", shown);
            // A second captcha request shows that the refusal asked for a fresh code.
            Pump(() => captchas == 2);
            var client = (Client)Field(window, "client");
            // AutoConnect is turned off before Close, so the client does not keep trying to reach
            // the server that is stopped next.
            client.AutoConnect = false;
            client.Close();
            server.Stop();
        }

        private static void Pump(Func<bool> done)
        {
            // Waits at most 100 rounds of 50 ms, about five seconds, running pending window
            // messages in each round; the final assert fails the test if the condition never held.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }
    }
}
