using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace install.Tests
{
    // One class: the tests change the process's working folder and proxy.
    public class Form1Tests : IDisposable
    {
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
    }
}
