// Stand-in for the bill (report) server that the trade client's bill page (008 BillPage) and its start-up funds report
// (005 Program.RequestReport) ask over HTTP (127.0.0.1:17005, the URL and DOWNLOAD of 005's <locale>/Bill files).
// Both take a POST x-www-form-urlencoded body "time=yyyyMMddHHmmss&operator=..&member=..&path=.." (008 ReportManagement)
// and serve the folder it is given, laid out as <member>/yyyy/MM/dd/<member>_yyyyMMdd_<name>:
//   POST /bill/list      path "<member>/yyyy/MM/dd": one "0|<file name>" entry a file of that day, joined by the two
//                        characters \n (what BillPage splits on); a day without reports gives an empty answer
//   POST /bill/download  path "<member>/yyyy/MM/dd/<file name>": the file as HTML, or 404 when there is none
// The operator must be one of the member's in the login stand-in's users file ("user password operatorId memberId")
// and the path must lie in the member's own folder; otherwise 403.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Stubs
{
    internal static class BillServer
    {
        public static void Start(int port, string folder, string usersFile)
        {
            string root = new DirectoryInfo(folder).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            HttpStandIn.Listen(port, "/bill/", context => Serve(context, root, usersFile));
            Console.WriteLine("Bill server: http://127.0.0.1:" + port + "/bill/ serving " + root);
        }

        private static void Serve(HttpListenerContext context, string root, string usersFile)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                string member = form["member"] ?? "", path = form["path"] ?? "";
                bool known = File.ReadAllLines(usersFile).Select(l => l.Split(' '))
                    .Any(u => u.Length >= 4 && u[2] == form["operator"] && u[3] == member);
                string target = Path.GetFullPath(root + path);
                byte[] data = null;
                if (!known || !target.StartsWith(root + member + Path.DirectorySeparatorChar))
                    response.StatusCode = 403;
                else if (context.Request.Url.AbsolutePath == "/bill/list")
                {
                    string[] files = Directory.Exists(target) ? Directory.GetFiles(target) : new string[0];
                    Array.Sort(files, StringComparer.Ordinal);
                    data = Encoding.UTF8.GetBytes(string.Join("\\n", files.Select(f => "0|" + Path.GetFileName(f))));
                    response.ContentType = "text/plain; charset=utf-8";
                }
                else if (context.Request.Url.AbsolutePath == "/bill/download" && File.Exists(target))
                {
                    data = File.ReadAllBytes(target);
                    response.ContentType = "text/html; charset=utf-8";
                }
                else
                    response.StatusCode = 404;
                Console.WriteLine("bill: " + context.Request.Url.AbsolutePath + " " + path + " -> " + (data == null ? response.StatusCode.ToString() : data.Length + " bytes"));
                if (data != null)
                {
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
            finally
            {
                response.Close();
            }
        }
    }
}
