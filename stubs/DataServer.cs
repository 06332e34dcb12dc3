// Replacement for the data server at Static_parms.UpServerData, which can't be had here:
// an HttpListener on 127.0.0.1 serving a bets file, read again at each request, one bet a line:
// user|game type|game index|bet number|bet time|content|money
using Class_tools;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class DataServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string betsFile;
    public string Url { get; }

    public DataServer(string betsFile, int port)
    {
        this.betsFile = betsFile;
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string answer;
            try { answer = Answer(context.Request); }
            catch (Exception ex) { context.Response.StatusCode = 500; answer = ex.Message; }
            if (answer == null) { context.Response.StatusCode = 404; answer = ""; }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Answer(HttpListenerRequest request)
    {
        string[][] bets = File.ReadAllLines(betsFile).Select(l => l.Split('|')).Where(b => b.Length == 7).ToArray();
        if (request.Url.AbsolutePath == "/FollowSoft/DownUser")
            return string.Join(",", bets.Select(b => b[0]).Distinct());
        if (request.Url.AbsolutePath != "/FollowSoft/DownData")
            return null;
        JObject asked = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
        string[] found = bets.Where(b => Tu_string.GetLeft_k(b[0], "_") == (string)asked["userAccount"] && b[1] == (string)asked["GameTypeStr"] && b[2] == (string)asked["GameIndex"])
            .Select(b => string.Join("=", b[2], b[3], b[4], b[5] + "$" + b[6])).ToArray();
        return found.Length > 0 ? string.Join("#", found) : "本次请求并未返回任何数据";
    }

    public void Dispose() => listener.Close();
}
