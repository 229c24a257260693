/*
 * Tests the update program against a local Python server that the fixture starts once and uses as
 * the proxy for every WebRequest, so any URL host, such as upgrade.example, reaches that server.
 * Before each test, the working directory is reset to the build output, a fresh System.xml is
 * copied in and downloaded samples are deleted, so no version or file state carries over between
 * tests. UI tests either run the real entry point and inspect the form from an Application.Idle
 * handler, or click the button and poll the button text with DoEvents.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
namespace Update.Tests
{
    /// <summary>
    /// 升级程序的测试：窗体在 Xvfb 下运行，升级服务器为 stubs/ 中的替身
    /// </summary>
    [TestFixture]
    public class UpdateTests
    {
        /// <summary>
        /// 项目根目录
        /// </summary>
        private static readonly string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
        /// <summary>
        /// 升级服务器替身的 app/sys 目录
        /// </summary>
        private static readonly string sys = Path.Combine(root, "stubs", "upgrade", "app", "sys");
        private Process server;
        private int port;

        /// <summary>
        /// 启动升级服务器替身，并让 WebRequest 经由它访问
        /// </summary>
        [TestFixtureSetUp]
        public void StartServer()
        {
            // The server gets the port as its argument and runs from the project root so the
            // relative script path resolves.
            port = FreePort();
            server = Process.Start(new ProcessStartInfo("python3", "stubs/upgrade_server.py " + port) { WorkingDirectory = root, UseShellExecute = false });
            // Tries up to 100 connects 100 ms apart, about 10 seconds in all; if none succeeds,
            // the loop just ends and the tests run anyway.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // With this proxy, the host in a request URL does not matter; every HTTP request goes
            // to the local server.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        [TestFixtureTearDown]
        public void StopServer()
        {
            server.Kill();
        }

        /// <summary>
        /// 每个测试都使用随程序发布的 System.xml 的副本
        /// </summary>
        [SetUp]
        public void CopySystemXml()
        {
            // The copy and deletes below use relative paths, so they act on the build output
            // directory; File.Delete does not throw when the file is absent.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(root, "src", "System.xml"), "System.xml", true);
            File.Delete("sample1.txt");
            File.Delete("sample2.txt");
        }

        /// <summary>
        /// 任务1：Program 运行的窗口带图标和“开始升级”按钮
        /// </summary>
        [Test]
        public void Program_ShowsWindow()
        {
            string title = null, button = null;
            Icon icon = null;
            // The handler is declared null first so the anonymous delegate can refer to itself and
            // unsubscribe.
            EventHandler idle = null;
            idle = delegate
            {
                // Unsubscribing first makes the handler run only once; closing the form ends
                // Application.Run, so the Invoke below can return.
                Application.Idle -= idle;
                Form form = Application.OpenForms[0];
                if (form.Visible)
                {
                    title = form.Text;
                    icon = form.Icon;
                    button = form.Controls["button1"].Text;
                }
                form.Close();
            };
            Application.Idle += idle;
            // Calls the parameterless Main with no arguments; it blocks until the idle handler
            // closes the form.
            typeof(frm_Update).Assembly.EntryPoint.Invoke(null, null);
            StringAssert.StartsWith("CSClient 在线升级", title);
            Assert.AreEqual(new Size(16, 16), icon.Size);
            Assert.AreEqual("开始升级", button);
        }

        /// <summary>
        /// 任务4：点击后下载 fileList 中的全部文件，System.xml 写入服务端版本；
        /// 有文件下载失败时报“升级失败”，不写入版本，下次重新升级
        /// </summary>
        [Test]
        public void Click_DownloadsFilesAndWritesVersion()
        {
            // A directory named sample2.txt stops that file from being written, which forces one
            // download to fail.
            Directory.CreateDirectory("sample2.txt");
            try
            {
                using (frm_Update form = new frm_Update())
                    Assert.AreEqual("升级失败", Click(form));
            }
            finally
            {
                Directory.Delete("sample2.txt");
            }
            // The failed run must leave the shipped version unchanged.
            Assert.AreEqual("1.0", new LZ_RWXml().ReadVer());
            using (frm_Update form = new frm_Update())
            {
                Assert.AreEqual("升级成功", Click(form));
                Assert.AreEqual("升级成功", form.Controls["lb_stats"].Text);
                // A value of 2 matches the two sample files in the server's file list.
                Assert.AreEqual(2, ((ProgressBar)form.Controls["progressBar_down"]).Value);
            }
            foreach (string name in new string[] { "sample1.txt", "sample2.txt" })
                CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(sys, name)), File.ReadAllBytes(name));
            Assert.AreEqual("1.1", new LZ_RWXml().ReadVer());
        }

        /// <summary>
        /// 任务3、5：本地版本与服务端版本相同时不再升级；发布的版本与服务端不同，写入后相同
        /// </summary>
        [Test]
        public void Versions_EqualAfterWrite()
        {
            LZ_RWXml lr = new LZ_RWXml();
            // wUpdate(1) reads the server version, which must differ from the shipped one before
            // the write.
            Assert.AreNotEqual(lr.wUpdate(1), lr.ReadVer());
            Assert.IsTrue(lr.WriteXML(lr.wUpdate(1)));
            Assert.AreEqual(lr.wUpdate(1), lr.ReadVer());
        }

        /// <summary>
        /// 任务2：连不上服务端时读取到的版本为空
        /// </summary>
        [Test]
        public void ServerUnreachable_EmptyVersion()
        {
            // Points the proxy at a port that was just freed and has no listener; the finally
            // block restores the fixture proxy for later tests.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", FreePort());
            try
            {
                Assert.AreEqual("", new LZ_RWXml().wUpdate(1));
            }
            finally
            {
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            }
        }

        /// <summary>
        /// 服务端没有的文件下载失败
        /// </summary>
        [Test]
        public void DownFileFromUrl_MissingFile_False()
        {
            // LZ_DownFiles is created and called through reflection.
            object ld = Activator.CreateInstance(typeof(frm_Update).Assembly.GetType("Update.LZ_DownFiles"));
            object ok = ld.GetType().GetMethod("DownFileFromUrl").Invoke(ld, new object[] { "http://upgrade.example/app/sys/missing.txt", "missing.txt" });
            Assert.IsFalse((bool)ok);
            // A failed download must leave no file behind.
            Assert.IsFalse(File.Exists("missing.txt"));
        }

        /// <summary>
        /// 点击“开始升级”，等待升级结束，返回按钮文字
        /// </summary>
        private static string Click(frm_Update form)
        {
            form.Show();
            Control button1 = form.Controls["button1"];
            ((Button)button1).PerformClick();
            // After 30 seconds the loop gives up and returns whatever text the button has.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (button1.Text != "升级成功" && button1.Text != "升级失败" && DateTime.Now < end)
            {
                // DoEvents lets the form process pending messages, such as the click and text
                // updates, while this thread waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return button1.Text;
        }

        /// <summary>
        /// 取一个空闲端口
        /// </summary>
        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port, which is read and then released for the caller
            // to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }
    }
}
