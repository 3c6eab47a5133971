// Stand-in for the store's web server (sign-in and account check stand for a licence server and always refuse).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class StoreServer
{
    static void Main(string[] args)
    {
        Start(args.FirstOrDefault());
        Console.WriteLine("StoreServer on http://localhost:5000");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string frameworkPath = null)
    {
        frameworkPath = frameworkPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAppStoreMainWPF.dll");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:5000/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx, frameworkPath));
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(HttpListenerContext ctx, string frameworkPath)
    {
        try
        {
            Handle(ctx, frameworkPath);
            ctx.Response.Close();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            try
            {
                ctx.Response.StatusCode = 500;
                ctx.Response.Close();
            }
            catch
            {
                ctx.Response.Abort();
            }
        }
    }

    static void Handle(HttpListenerContext ctx, string frameworkPath)
    {
        var res = ctx.Response;
        var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
        var post = ctx.Request.HttpMethod == "POST";
        switch (ctx.Request.Url.AbsolutePath.ToLowerInvariant())
        {
            case "/api/statistics/add" when post:
                var j = JObject.Parse(body);
                Console.WriteLine($"{j["m1"]},{j["m2"]}");
                break;
            case "/image/892745513.png":
                using (var bmp = new Bitmap(200, 200))
                using (var ms = new MemoryStream())
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                    }
                    bmp.Save(ms, ImageFormat.Png);
                    Send(res, ms.ToArray(), "image/png");
                }
                break;
            case "/api/excelminiapp/downloadmainframework" when post:
                var version = AssemblyName.GetAssemblyName(frameworkPath).Version.Major;
                var dll = File.ReadAllBytes(frameworkPath);
                Array.Reverse(dll, 0, 255);
                using (var ms = new MemoryStream())
                {
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    using (var s = zip.CreateEntry($"{version}/ExcelAppStoreMainWPF.dll").Open())
                    {
                        s.Write(dll, 0, dll.Length);
                    }
                    res.AddHeader("mainFrameworkName", WebUtility.UrlEncode($"MainFramework{version}.zip"));
                    Send(res, ms.ToArray(), "application/zip");
                }
                break;
            case "/api/excelminiapp/checkupexcelmainframework" when post:
                int.TryParse(Form(body, "currentVersion"), out var current);
                var newer = AssemblyName.GetAssemblyName(frameworkPath).Version.Major > current;
                Send(res, newer ? "true" : "false", "text/plain");
                break;
            case "/api/account/login" when post:
            case "/api/account/register" when post:
                Send(res, new { State = false, Msg = "账号服务不可用：服务器为替身，总是拒绝" }, "application/json");
                break;
            case "/api/account/checkaccount" when post:
                Send(res, new { CanUse = false, Reason = "账号校验服务为替身，总是拒绝", User2 = (string)null }, "application/json");
                break;
            default:
                res.StatusCode = 404;
                break;
        }
    }

    static string Form(string body, string key)
    {
        return body.Split('&').Select(p => p.Split(new[] { '=' }, 2))
            .Where(p => WebUtility.UrlDecode(p[0]) == key)
            .Select(p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "").FirstOrDefault();
    }

    static void Send(HttpListenerResponse res, object o, string type)
    {
        var bytes = o as byte[] ?? Encoding.UTF8.GetBytes(o as string ?? JsonConvert.SerializeObject(o));
        res.ContentType = type;
        res.ContentLength64 = bytes.Length;
        res.OutputStream.Write(bytes, 0, bytes.Length);
    }
}
