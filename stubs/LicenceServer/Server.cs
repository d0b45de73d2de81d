// Stand-in for the update and licence server (none can be had here): an HTTP server on
// 127.0.0.1 that reads the updater's form posts (page=test|aplikace|aktivace|deaktivace&login=…)
// and always refuses: every reply carries a status with a non-zero type, no application and no
// licence hash. Start: mono stubs/LicenceServer/bin/Debug/net48/LicenceServer.exe [port]; the
// setup step points the stored server address at http://127.0.0.1:8731/Updater/Klient/.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace LicenceServerStandIn
{
    public static class Server
    {
        public const int DefaultPort = 8731;

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            Start(port);
            Console.WriteLine("Licence server stand-in on http://127.0.0.1:" + port + "/Updater/Klient/, refusing every request");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }

        /// <summary>Listens on the port and answers each request on a pool thread until the listener is stopped.</summary>
        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(OnRequest, listener);
            return listener;
        }

        private static void OnRequest(IAsyncResult result)
        {
            var listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, listener);
            }
            catch (Exception)
            {
                return;
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            string page = form["page"];
            Console.WriteLine("page=" + page + " login=" + form["login"] + " platform=" + form["platform"] + " version=" + form["version"] + ": refused");
            byte[] reply = Encoding.UTF8.GetBytes(Reply(page));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        /// <summary>The refusal for a page, in the reply form that the updater reads for it.</summary>
        public static string Reply(string page)
        {
            switch (page)
            {
                case "test": return "<test><status type=\"1\">Wrong user name or password</status></test>";
                case "aplikace": return "<applications><status type=\"1\">No applications for this user</status></applications>";
                case "aktivace": return "<activate><status type=\"1\">No licence for this computer</status><floating>false</floating></activate>";
                case "deaktivace": return "<deactivate><status type=\"1\">No licence to deactivate</status></deactivate>";
                default: return "<reply><status type=\"1\">Refused</status></reply>";
            }
        }
    }
}
