// Stand-in for the update server that LiveUpdate (007) asks over HTTP (127.0.0.1:17001 in LiveUpdate's UpdateAddress).
// It serves the files of the folder it is given, laid out as the install folder that LiveUpdate's PROJECT_HOME names:
//   GET /liveupdate/version              the version: the first 8 hex digits of the MD5 of the file list
//   GET /liveupdate/version_<version>    line 1 the HTTP home of the files, line 2 "mainRun mainArgs",
//                                        then one "size md5 path" line a file (path relative to the folder, with '\')
//   GET /liveupdate/files/<path>?offset=N  the file's bytes from offset N (LiveUpdate resumes by offset)
using System;
using System.IO;
using System.Net;
using System.Text;
using JALRITIA.Utils;

namespace Stubs
{
    internal static class UpdateServer
    {
        public static void Start(int port, string folder, string main)
        {
            string root = new DirectoryInfo(folder).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            HttpStandIn.Listen(port, "/liveupdate/", context => Serve(context, root, main));
            Console.WriteLine("Update server: http://127.0.0.1:" + port + "/liveupdate/ serving " + root);
        }

        private static void Serve(HttpListenerContext context, string root, string main)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                StringBuilder files = new StringBuilder();
                string[] all = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
                Array.Sort(all, StringComparer.Ordinal);
                foreach (string file in all)
                    files.Append(new FileInfo(file).Length).Append(' ').Append(MD5.FileCode32(file)).Append(' ')
                        .Append(file.Substring(root.Length).Replace('/', '\\')).Append("\r\n");
                string version = MD5.Code32(files.ToString()).Substring(0, 8);
                byte[] body = null;
                if (path == "/liveupdate/version")
                    body = Encoding.UTF8.GetBytes(version);
                else if (path == "/liveupdate/version_" + version)
                    body = Encoding.UTF8.GetBytes("http://" + context.Request.Url.Authority + "/liveupdate/files\r\n" + main + "\r\n" + files);
                else if (path.StartsWith("/liveupdate/files/"))
                {
                    string file = Path.GetFullPath(root + path.Substring("/liveupdate/files/".Length));
                    if (file.StartsWith(root) && File.Exists(file))
                    {
                        byte[] data = File.ReadAllBytes(file);
                        long offset;
                        long.TryParse(context.Request.QueryString["offset"], out offset);
                        offset = Math.Min(Math.Max(offset, 0), data.Length);
                        body = new byte[data.Length - offset];
                        Array.Copy(data, offset, body, 0, body.Length);
                    }
                }
                Console.WriteLine("update: " + context.Request.Url.PathAndQuery + (body == null ? " -> 404" : " -> " + body.Length + " bytes"));
                if (body == null)
                    response.StatusCode = 404;
                else
                    response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }
    }
}
