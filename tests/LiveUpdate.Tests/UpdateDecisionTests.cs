/*
 * Calls LiveUpdate's private MainForm.Run through reflection against an HttpListener on loopback.
 * The listener serves a version number, a file list and the file bodies. The test checks which
 * paths Run puts into its rowMap field and that the changed file is overwritten. Config objects
 * with non-public members are filled by Set. The temporary home directory is deleted in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using JALRITIA.DORVITEC.LiveUpdate;
using Xunit;

namespace LiveUpdate.Tests
{
    public class UpdateDecisionTests
    {
        // LiveUpdate's Run against a small HTTP server: it queues the missing file and the one with another MD5, skips the
        // path outside PROJECT_HOME, and installs what it queued.
        [Fact]
        public void RunDownloadsMissingAndChangedFilesOnlyAndSkipsPathsOutsideProjectHome()
        {
            // The trailing slash matters because file paths are built by concatenating home and
            // the name.
            string home = Path.Combine(Path.GetTempPath(), "liveupdate-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(home);
            File.WriteAllText(home + "same.txt", "same");
            File.WriteAllText(home + "changed.txt", "old");
            var served = new Dictionary<string, string> { { "same.txt", "same" }, { "changed.txt", "new" }, { "missing.txt", "added" }, { "..\\outside.txt", "x" } };

            // A TcpListener on port 0 takes a free port from the system. It is stopped right away
            // so the HttpListener can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        string path = c.Request.Url.AbsolutePath, body = null;
                        // "/v" answers version 1. "/v_1" answers a first line with the base URL of
                        // the files, then "none.exe owner", then one line per served file with its
                        // length, the MD5 from Code32 and its relative path.
                        if (path == "/v") body = "1";
                        else if (path == "/v_1")
                        {
                            body = "http://127.0.0.1:" + port + "/f\r\nnone.exe owner\r\n";
                            foreach (var f in served)
                                body += f.Value.Length + " " + JALRITIA.Utils.MD5.Code32(f.Value) + " " + f.Key + "\r\n";
                        }
                        else
                            served.TryGetValue(path.Substring(3), out body);
                        // Unknown paths get an empty body instead of null.
                        body = body ?? "";
                        byte[] data = Encoding.UTF8.GetBytes(body);
                        c.Response.OutputStream.Write(data, 0, data.Length);
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
            }) { IsBackground = true }.Start();

            try
            {
                Assembly liveUpdate = typeof(MainForm).Assembly;
                // The true argument lets CreateInstance use a non-public constructor.
                object config = Activator.CreateInstance(liveUpdate.GetType("JALRITIA.DORVITEC.LiveUpdate.UpdateConfig"), true);
                Set(config, "VersionParams", "http://{0}/v");
                Set(config, "FileParams", "{0}?offset={1}");
                Set(config, "ProjectHome", home);
                object address = Activator.CreateInstance(liveUpdate.GetType("JALRITIA.DORVITEC.LiveUpdate.UpdateAddress"), true);
                Set(address, "IP", IPAddress.Loopback);
                Set(address, "Port", port);

                using (MainForm form = new MainForm())
                {
                    // Reading Handle makes the form create its window handle before Run is called.
                    IntPtr handle = form.Handle;
                    typeof(MainForm).GetMethod("Run", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new[] { config, address });
                    // same.txt matches its MD5 and ..\outside.txt lies outside the home directory,
                    // so only the other two keys are expected.
                    var queued = new List<string>(((Dictionary<string, int>)typeof(MainForm).GetField("rowMap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Keys);
                    // Dictionary key order is not defined, so the keys are sorted before the
                    // compare.
                    queued.Sort(StringComparer.Ordinal);
                    Assert.Equal(new[] { "changed.txt", "missing.txt" }, queued);
                }
                // By the time Run has returned and the form is disposed, changed.txt holds the
                // served content.
                Assert.Equal("new", File.ReadAllText(home + "changed.txt"));
            }
            finally
            {
                listener.Close();
                Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// Tries a property of any visibility first, then a non-public instance field. If neither
        /// exists, GetField returns null and the call throws.
        /// </summary>
        private static void Set(object target, string name, object value)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
                property.SetValue(target, value);
            else
                type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
