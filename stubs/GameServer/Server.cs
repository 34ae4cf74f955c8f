// Stand-in for the game's web server (the real one is not rebuilt): answers server_time/ and
// stores app/event/ posts in memory, on a loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly HttpListener listener = new HttpListener();
        Task loop;

        public Server(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        public List<Dictionary<string, string>> Events { get; } = new List<Dictionary<string, string>>();

        public void Start()
        {
            listener.Start();
            loop = Task.Run(Serve);
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
            loop?.Wait(2000);
        }

        void Serve()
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
                    return;    // stopped
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string method = request.HttpMethod;
            string path = request.Url.AbsolutePath.Trim('/');
            int status = 200;
            string body;
            if (method == "GET" && path == "server_time")
            {
                body = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                Console.WriteLine(method + " " + request.Url.AbsolutePath);
            }
            else if (method == "POST" && path == "app/event")
            {
                string form;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    form = reader.ReadToEnd();
                }
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (string pair in form.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    fields[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
                lock (Events)
                {
                    Events.Add(fields);
                }
                body = JsonSerializer.Serialize(fields, Json);
                Console.WriteLine(method + " " + request.Url.AbsolutePath + " " + body);
            }
            else
            {
                status = 404;
                body = "not found";
                Console.WriteLine(method + " " + request.Url.AbsolutePath + " -> 404");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = path == "app/event" && status == 200 ? "application/json" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RING_SERVER_PORT");
            int port;
            if (!int.TryParse(text, out port))
            {
                port = 50001;
            }
            Server server = new Server(port);
            server.Start();
            Console.WriteLine("game server stand-in on " + server.Url);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
        }
    }
}
