using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace install.Tests
{
    // One class: the tests change the process's working folder and proxy.
    public class Form1Tests : IDisposable
    {
        const string Target = @"C:\Program Files\jalrebex\";
        static readonly string[] Files = { "yjbs.exe", "AutoUpdate.exe", "Local.xml" };
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        readonly string home = Directory.GetCurrentDirectory();
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Process server;

        public Form1Tests()
        {
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.SetCurrentDirectory(home);
            Directory.Delete(dir, true);
        }

        void Serve(int version)
        {
            server = Process.Start(new ProcessStartInfo("python3", $"\"{Stubs}/update-server.py\" {version} {version}") { UseShellExecute = false });
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + version);
            for (var tries = 0; ; tries++)
            {
                try { new TcpClient("127.0.0.1", version).Close(); return; }
                catch (SocketException) when (tries < 50) { Thread.Sleep(100); }
            }
        }

        // Shows Form1 with the server at 1027, clicks 安装, closes the message box, and checks the key it wrote.
        void Install()
        {
            Serve(1027);
            Registry.ClassesRoot.DeleteSubKeyTree("yijianbaoshui", false);
            var form = new Form1();
            bool stayedOpen = false, boxShown = false;
            using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (s, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) { box.Close(); boxShown = true; } };
                form.Shown += (s, e) =>
                {
                    stayedOpen = form.Visible;
                    closer.Start();
                    ((Button)form.Controls["button1"]).PerformClick();
                };
                Application.Run(form);
            }
            Assert.True(stayedOpen);
            Assert.True(boxShown);
            Assert.True(form.IsDisposed);
            using (var key = Registry.ClassesRoot.OpenSubKey("yijianbaoshui"))
            {
                Assert.Equal("", key.GetValue("URL Protocol"));
                Assert.Equal(@"C:\Program Files\jalrebex\yjbs.exe ""%1""", key.OpenSubKey(@"shell\open\command").GetValue(""));
            }
        }

        [Fact]
        public void OtherVersionStartsAutoUpdateAndExits()
        {
            Serve(1028);
            File.Copy(Path.Combine(Stubs, "AutoUpdate.exe"), "AutoUpdate.exe");
            var form = new Form1();
            Application.Run(form);
            for (var tries = 0; !File.Exists("AutoUpdate.log") && tries < 50; tries++) Thread.Sleep(100);
            Assert.True(File.Exists("AutoUpdate.log"));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void InstallRegistersProtocolAndReplacesOlderCopies()
        {
            foreach (var name in Files)
            {
                File.WriteAllText(name, "new " + name);
                File.WriteAllText(Target + name, "old");
            }
            Install();
            foreach (var name in Files) Assert.Equal("new " + name, File.ReadAllText(Target + name));
        }

        [Fact]
        public void InstallWithoutYjbsRegistersProtocolAndCopiesNothing()
        {
            File.WriteAllText("AutoUpdate.exe", "new");
            File.WriteAllText("Local.xml", "new");
            Install();
            Assert.All(Files, name => Assert.False(File.Exists(Target + name)));
        }
    }
}
