using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// The forms, the registry and CUPS are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dorneVex.Tests
{
    static class Support
    {
        public const string PASSPHRASE = "dorneVex-stand-in";
        public static readonly string sRepoRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

        public static void LoadHelpers()
        {
            dorneVex.Crypto.EncryptionDllMgr.LoadMyDll();
            dorneVexLauncher.EncryptionDllMgr.LoadMyDll();
        }

        public static string Run(string sFileName, string sArguments, string sInput = null, int nExpectedExit = 0)
        {
            ProcessStartInfo info = new ProcessStartInfo(sFileName, sArguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(sInput ?? "");
                process.StandardInput.Close();
                string sOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (nExpectedExit >= 0)
                    Assert.Equal(nExpectedExit, process.ExitCode);
                return sOutput;
            }
        }

        // Cipher text in the helper stand-in's format, made by the openssl command.
        public static string Encrypt(string sPlain)
        {
            return Run("openssl", "enc -aes-256-cbc -pbkdf2 -a -A -pass pass:" + PASSPHRASE, sPlain);
        }

        public static string EncHash(string sFile)
        {
            return Encrypt(Run("sha256sum", "\"" + sFile + "\"").Substring(0, 64));
        }

        public static string NewTempDir()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "dorneVexTests", Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        // Mono's WinForms delivers posted work to the first thread that used it, so all the
        // forms live on one UI thread for the whole run, as in the program.
        private static readonly BlockingCollection<Action> arrUiWork = new BlockingCollection<Action>();
        private static readonly Lazy<Thread> uiThread = new Lazy<Thread>(() =>
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action work in arrUiWork.GetConsumingEnumerable())
                    work();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        });

        public static Task RunOnUiThreadAsync(Action action)
        {
            TaskCompletionSource<bool> result = new TaskCompletionSource<bool>();
            arrUiWork.Add(() =>
            {
                try
                {
                    action();
                    result.SetResult(true);
                }
                catch (Exception ex)
                {
                    result.SetException(ex);
                }
            });
            _ = uiThread.Value;
            return result.Task;
        }

        public static void RunOnUiThread(Action action)
        {
            RunOnUiThreadAsync(action).GetAwaiter().GetResult();
        }

        // Pumps the calling UI thread's messages until bDone or the time is up.
        public static void PumpUntil(Func<bool> bDone, int nSeconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!bDone())
            {
                Assert.True(watch.Elapsed.TotalSeconds < nSeconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Gives what the action writes to standard output.
        public static string CaptureConsole(Action action)
        {
            TextWriter oldOut = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(oldOut);
            }
            return writer.ToString();
        }

        public static T Find<T>(Control parent, string sName) where T : Control
        {
            return (T)parent.Controls.Find(sName, true)[0];
        }
    }

    /// <summary>
    /// An HttpListener on 127.0.0.1 that serves files from a dictionary and keeps the requests'
    /// headers.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> dFiles = new Dictionary<string, byte[]>();
        public readonly ConcurrentQueue<System.Collections.Specialized.NameValueCollection> arrRequests = new ConcurrentQueue<System.Collections.Specialized.NameValueCollection>();
        public readonly string sUrl;

        public TestServer(int nPort = 0)
        {
            if (nPort == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            sUrl = string.Format("http://127.0.0.1:{0}/", nPort);
            listener.Prefixes.Add(sUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                arrRequests.Enqueue(context.Request.Headers);
                string sPath = context.Request.Url.AbsolutePath.TrimStart('/');
                byte[] arrBody;
                if (!dFiles.TryGetValue(sPath, out arrBody))
                {
                    context.Response.StatusCode = 404;
                    arrBody = System.Text.Encoding.UTF8.GetBytes("no such page: " + sPath);
                }
                context.Response.ContentLength64 = arrBody.Length;
                try
                {
                    context.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
                    context.Response.Close();
                }
                catch (Exception)
                { }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
