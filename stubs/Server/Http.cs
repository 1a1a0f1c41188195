// Stand-in for the game server: the HTTP routes (config version, config zip, game server address); without its
// table folder the zip route answers 404.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Server
{
    public partial class GameServer
    {
        // Downloaded table name (as ResourcesMgr.GetJsonData reads it) -> built-in TableData file.
        private static readonly string[,] Tables =
        {
            { "G-功能引导表", "GuideTableSc" },
            { "G-功能模块表", "FunctionalModuleTableSc" },
            { "M-猫咪命名表", "CatNameTableSc" },
            { "S-升级互动表", "UpgradeTableSc" },
            { "R-人物等级表", "LevelTableSc" },
            { "M-猫咪对话表", "CatTalkTableSc" },
            { "L-垃圾清理表", "WasterCleanTableSc" },
            { "J-家具表", "FurnitureTableSc" },
            { "F-抚摸表", "TouchCatTableSc" },
            { "M-每日任务表", "DailyTaskTableSc" },
            { "M-目标条件表", "GetResTableSc" },
        };

        private HttpListener http;

        private void StartHttp(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            HttpPort = port;
            new Thread(HttpLoop) { IsBackground = true }.Start();
        }

        private void HttpLoop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = http.GetContext();
                }
                catch (Exception)
                {
                    return;     // listener closed
                }
                ThreadPool.QueueUserWorkItem(_ => Route(ctx));
            }
        }

        private void Route(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            byte[] body;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            if (path == "/user/update/gameConfigs")
            {
                body = Json(new { code = "200", data = new { version = ConfigVersion, fileName = "gamejson_" + ConfigVersion } });
            }
            else if (path == "/user/downLoadZipFile/gameConfigs" && Directory.Exists(TableDir))
            {
                body = ConfigZip();
                ctx.Response.ContentType = "application/zip";
            }
            else if (path == "/user/getGameIPAddress")
            {
                body = Json(new { code = "200", data = new { socketAdr = "127.0.0.1:" + TcpPort, decenter = Decenter, appAddress = AppAddress } });
            }
            else
            {
                ctx.Response.StatusCode = 404;
                body = new byte[0];
            }
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        private static byte[] Json(object o)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o));
        }

        // The tables under gamejson_<version>/, in the {"DataList":[...]} form ResourcesMgr maps them from.
        private byte[] ConfigZip()
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                for (int i = 0; i < Tables.GetLength(0); i++)
                {
                    string file = Path.Combine(TableDir, Tables[i, 1] + ".json");
                    if (File.Exists(file))
                    {
                        zip.CreateEntryFromFile(file, "gamejson_" + ConfigVersion + "/" + Tables[i, 0] + ".json");
                    }
                }
            }
            return ms.ToArray();
        }
    }
}
