// A stand-in for the game's score server, the Exchange (not the real server): it answers the
// paths that the game posts to and keeps uploaded scores in memory while it runs. The game reaches
// it through http_proxy, so requests arrive in proxy form and are routed on the path alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class ExchangeServer
{
    readonly HttpListener listener = new HttpListener();
    readonly List<(int total, string date, string name)> scores = new List<(int, string, string)>();

    public ExchangeServer(int port) { listener.Prefixes.Add("http://*:" + port + "/"); }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
        new ExchangeServer(port).Start();
        Console.WriteLine("Exchange stand-in listening on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string form = new StreamReader(context.Request.InputStream).ReadToEnd();
            string token = HttpUtility.ParseQueryString(form)["token"];
            string path = context.Request.Url.AbsolutePath;
            Console.WriteLine(path + " " + token);
            string answer = Answer(path, token);
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? "not found"));
            context.Response.Close();
        }
    }

    // The answer to a path, or null for 404.
    string Answer(string path, string token)
    {
        switch (path)
        {
            case "/kit/uploadGameStartLog.php":
            case "/tlmtx/uploadGameTime.php":
                return "success!";
            case "/ignl/bowling/uploadscore.php":
                // 0+NAME+CELL+…+CELL+DATE: the last cell is the game's total.
                string[] parts = token.Split('+');
                scores.Add((int.Parse(parts[parts.Length - 2]), parts[parts.Length - 1], parts[1]));
                return "success!";
            case "/ignl/bowling/downloadten.php":
                if (scores.Count == 0) return null;
                return string.Join("#", scores.OrderByDescending(s => s.total).Take(10).Select(s => s.total + "|" + s.date + "|" + s.name));
        }
        return null;
    }
}
