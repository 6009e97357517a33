using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using RaldaVia.Client.UserInterface;
using Xunit;

namespace Tests.Launcher
{
    /// <summary>
    /// 017's launcher (ClientApp/Program.cs), under Xvfb (its start against 014: StartTests).
    /// </summary>
    [Collection("client UI")]
    public class LauncherTests
    {
        static readonly Type Program = typeof(IXRARIX.Client._App).Assembly.GetType("IXRARIX.ClientApp.Console");

        static void Main(params string[] args)
        {
            Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void SecondStartExitsWhileTheFirstHoldsTheMutex()
        {
            using (var held = new ManualResetEvent(false))
            using (var done = new ManualResetEvent(false))
            {
                var first = new Thread(() =>
                {
                    using (var mutex = new Mutex(false, @"Local\{29C32CEC-433D-4fa6-9344-CF53E3D23F40}"))
                    {
                        mutex.WaitOne();
                        held.Set();
                        done.WaitOne();
                        mutex.ReleaseMutex();
                    }
                });
                first.Start();
                held.WaitOne();
                var windows = Ui.CloseWindows(() => Main(), f => f is MainForm);
                done.Set();
                first.Join();
                Assert.Empty(windows);
            }
        }

        [Fact]
        public void UnhandledErrorIsLoggedAndShown()
        {
            string log = Path.Combine(Application.StartupPath, "unhandle.log");
            File.Delete(log);
            var handler = Program.GetMethod("OnUnhandledException", BindingFlags.NonPublic | BindingFlags.Static);
            var shown = Ui.CloseWindows(() => handler.Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(new InvalidOperationException("сбой"), true) }));
            Assert.Contains("сбой", File.ReadAllText(log));
            Assert.Contains("IsTerminating: True", File.ReadAllText(log));
            Assert.Contains(shown, s => s.StartsWith("Критическая ошибка"));
        }

        [Fact]
        public void TpxPreviewShowsTheDocument()
        {
            string file = Path.Combine(Path.GetTempPath(), "client-test.tpx");
            using (var stream = File.Create(file))
                new XmlSerializer(typeof(GraphicObjects.Document)).Serialize(stream, new GraphicObjects.Document { DocumentName = "Счёт" });
            var previews = Ui.CloseWindows(() => Main("tpx", "/pp", file), f => f is PrintPreviewDialog);
            Assert.Single(previews);
        }

        [Fact]
        public void TpxOpenCommandQuotesTheProgramPath()
        {
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(".tpx", false);
            Main("tpx");
            using (var command = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@".tpx\shell\open\command"))
                Assert.Equal("\"" + Program.Assembly.Location + "\" tpx \"%1\"", command.GetValue(null));
        }
    }
}
