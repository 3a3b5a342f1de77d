// Stand-in for the game's web server: ServerSwitch.php, GetAnnouncement.php, ShowPackage.php and ExchangeCode.php
// answered on 127.0.0.1 from the files in data/ (announcement.txt, showpackage.txt, codes.txt) or in DataFolder.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public static class GameServer
{
    static HttpListener listener;
    static string baseUrl;

    // The folder the answers are read from; a test may point it at its own files.
    public static string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "data");

    static string DataFile(string name)
    {
        return File.ReadAllText(Path.Combine(DataFolder, name)).Trim();
    }

    // Starts the server (once) and returns its base URL, e.g. "http://127.0.0.1:40123/".
    public static string Start()
    {
        if (listener != null) return baseUrl;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        HttpListener l = listener;
        Task.Run(() => Serve(l));
        return baseUrl;
    }

    public static void Stop()
    {
        if (listener == null) return;
        listener.Close();
        listener = null;
    }

    static void Serve(HttpListener l)
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = l.GetContext(); }
            catch (Exception) { return; }
            string answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString);
            if (answer == null) context.Response.StatusCode = 404;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    static string Answer(string page, NameValueCollection query)
    {
        switch (page)
        {
            case "ServerSwitch.php": return "ip:" + baseUrl;
            case "GetAnnouncement.php": return DataFile("announcement.txt");
            case "ShowPackage.php": return DataFile("showpackage.txt");
            case "ExchangeCode.php": return Reward(query["code"]);
            default: return null;
        }
    }

    // codes.txt holds "code,reward" lines; the client sends md5(md5(code)). An unknown code gives "".
    static string Reward(string hash)
    {
        foreach (string line in DataFile("codes.txt").Split('\n'))
        {
            string[] pair = line.Trim().Split(',');
            if (pair.Length == 2 && Md5(Md5(pair[0])) == hash) return pair[1];
        }
        return "";
    }

    static string Md5(string s)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    }
}
