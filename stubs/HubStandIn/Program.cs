// STAND-IN, not part of the product: the hub server (SignalR hub "RennerexHub") and the Monitor Service that the
// tray app talks to are outside this project. This console program replaces both on 127.0.0.1 for runs and tests:
// - it serves the ASP.NET SignalR 2 protocol that the 2.4.2 client speaks over long polling (negotiate, connect,
//   start, send, poll, reconnect, abort; the other transports are refused so that the client falls back to it);
// - it prints each call that the tray app makes on the hub as one line: the method, then each argument as JSON;
// - it sends the hub commands typed on its standard input, one a line, to the connected tray apps:
//   GetInterfaces | DownloadMonitor <deviceId> <interfaceType> <accessToken> | GetConfig <deviceId> |
//   WriteConfig <deviceId> <json> | TryBasicConfigure <deviceId> <json> | SetCulture <name> | ExitTrayApp
// - it takes the uploads of the Monitor Service, POST /Monitor_v1/api/MonitorData/DownloadBinary with a bearer token
//   (multipart: timezone, one or two MonitorName files), keeps each file under <store>/<download id>/, prints what it
//   stored and answers the download id, made from the uploaded monitor file; without a bearer token it answers 401.
//
// Usage: HubStandIn.exe <port> [<store folder>]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HubStandIn
{
    public static class Program
    {
        private const string HUB = "RennerexHub";
        private static readonly ConcurrentDictionary<string, Connection> connections = new ConcurrentDictionary<string, Connection>();
        private static readonly object consoleLock = new object();
        private static string store;

        private class Connection
        {
            public string Id;
            public string GroupId;
            public string ClientType;
            public bool Started;
            public int MessageId;
            public readonly BlockingCollection<JObject> Outbox = new BlockingCollection<JObject>();
        }

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            store = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "MonitorService");
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Print($"listening http://127.0.0.1:{port}/");

            new Thread(ReadCommands) { IsBackground = true }.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        private static void Print(string line)
        {
            lock (consoleLock)
            {
                Console.WriteLine(line);
                Console.Out.Flush();
            }
        }

        #region Hub commands from standard input

        private static void ReadCommands()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                string[] parts = line.Split(new[] { ' ' }, 2);
                string method = parts[0];
                string rest = parts.Length > 1 ? parts[1].Trim() : "";
                string[] arguments;
                switch (method)
                {
                    case "GetInterfaces":
                    case "ExitTrayApp":
                        arguments = new string[0];
                        break;
                    case "GetConfig":
                    case "SetCulture":
                        arguments = new[] { rest };
                        break;
                    case "WriteConfig":
                    case "TryBasicConfigure":
                        arguments = rest.Split(new[] { ' ' }, 2);
                        break;
                    case "DownloadMonitor":
                        arguments = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    default:
                        Print($"unknown command {method}");
                        continue;
                }
                var message = new JObject { ["H"] = HUB, ["M"] = method, ["A"] = new JArray(arguments) };
                foreach (Connection connection in connections.Values.Where(c => c.Started))
                    connection.Outbox.Add(message);
            }
        }

        #endregion

        private static void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                if (path.StartsWith("/signalr/", StringComparison.OrdinalIgnoreCase))
                    HandleSignalR(context, path.Substring("/signalr/".Length).ToLowerInvariant());
                else if (path.Equals("/Monitor_v1/api/MonitorData/DownloadBinary", StringComparison.OrdinalIgnoreCase) && context.Request.HttpMethod == "POST")
                    HandleDownloadBinary(context);
                else
                    Reply(context, 404, "text/plain", "not found");
            }
            catch (Exception ex)
            {
                Print($"error {ex.Message}");
                try { Reply(context, 500, "text/plain", ex.Message); } catch { }
            }
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static void ReplyJson(HttpListenerContext context, JToken json)
        {
            Reply(context, 200, "application/json; charset=UTF-8", json.ToString(Formatting.None));
        }

        #region Monitor Service

        private static void HandleDownloadBinary(HttpListenerContext context)
        {
            string authorization = context.Request.Headers["Authorization"] ?? "";
            if (!authorization.StartsWith("Bearer ") || authorization.Substring(7).Trim().Length == 0)
            {
                Print("DownloadBinary refused: no bearer token");
                Reply(context, 401, "text/plain", "a bearer token is required");
                return;
            }

            byte[] body;
            using (var ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string boundary = Regex.Match(context.Request.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            var files = new List<Tuple<string, byte[]>>();
            foreach (var part in MultipartParts(body, boundary))
            {
                string name = Regex.Match(part.Item1, "name=\"?([^\";\r\n]+)").Groups[1].Value;
                string fileName = Regex.Match(part.Item1, "filename=\"?([^\";\r\n]+)").Groups[1].Value;
                if (name == "timezone")
                    Print("DownloadBinary timezone " + Encoding.UTF8.GetString(part.Item2));
                else if (name == "MonitorName" && fileName.Length > 0)
                    files.Add(Tuple.Create(Path.GetFileName(fileName.Replace('\\', '/')), part.Item2));
            }
            if (files.Count == 0)
            {
                Reply(context, 400, "text/plain", "no MonitorName file");
                return;
            }

            string downloadId;
            using (var sha = SHA1.Create())
                downloadId = BitConverter.ToString(sha.ComputeHash(files[0].Item2), 0, 8).Replace("-", "");
            string folder = Path.Combine(store, downloadId);
            Directory.CreateDirectory(folder);
            foreach (var file in files)
            {
                string target = Path.Combine(folder, file.Item1);
                File.WriteAllBytes(target, file.Item2);
                Print($"DownloadBinary stored {target} ({file.Item2.Length} bytes)");
            }
            Reply(context, 200, "text/plain", downloadId);
        }

        /// <summary>
        /// The parts of a multipart body: each part's headers, then its content.
        /// </summary>
        private static IEnumerable<Tuple<string, byte[]>> MultipartParts(byte[] body, string boundary)
        {
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                start += delimiter.Length;
                int next = IndexOf(body, delimiter, start);
                if (next < 0)
                    yield break;
                int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (headersEnd > 0 && headersEnd < next)
                {
                    string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                    int contentStart = headersEnd + 4;
                    int contentEnd = next - 2; // the CRLF before the delimiter
                    yield return Tuple.Create(headers, body.Skip(contentStart).Take(contentEnd - contentStart).ToArray());
                }
                start = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        #endregion

        #region SignalR

        private static void HandleSignalR(HttpListenerContext context, string action)
        {
            NameValueCollection query = context.Request.QueryString;
            string transport = query["transport"];
            if (action == "negotiate")
            {
                var connection = new Connection { Id = Guid.NewGuid().ToString(), GroupId = query["groupid"], ClientType = query["clienttype"] };
                connections[connection.Id] = connection;
                // The reply echoes the client's clientProtocol as ProtocolVersion, whereas a real
                // SignalR server states the version it supports. TryWebSockets is set to false, so
                // the client does not attempt WebSockets.
                ReplyJson(context, new JObject
                {
                    ["Url"] = "/signalr",
                    ["ConnectionToken"] = connection.Id,
                    ["ConnectionId"] = connection.Id,
                    ["KeepAliveTimeout"] = 20.0,
                    ["DisconnectTimeout"] = 10.0,
                    ["ConnectionTimeout"] = 110.0,
                    ["TryWebSockets"] = false,
                    ["ProtocolVersion"] = query["clientProtocol"],
                    ["TransportConnectTimeout"] = 5.0,
                    ["LongPollDelay"] = 0.0
                });
                return;
            }

            Connection conn;
            if (!connections.TryGetValue(query["connectionToken"] ?? "", out conn))
            {
                Reply(context, 403, "text/plain", "unknown connection");
                return;
            }

            switch (action)
            {
                case "connect":
                case "reconnect":
                    if (transport != "longPolling")
                    {
                        Reply(context, 400, "text/plain", "only longPolling is served");
                        return;
                    }
                    if (action == "connect")
                        ReplyJson(context, new JObject { ["C"] = "s-0,0", ["S"] = 1, ["M"] = new JArray() });
                    else
                        Poll(context, conn);
                    return;
                case "start":
                    conn.Started = true;
                    Print($"connected groupid={conn.GroupId} clienttype={conn.ClientType}");
                    ReplyJson(context, new JObject { ["Response"] = "started" });
                    return;
                case "poll":
                    Poll(context, conn);
                    return;
                // Only prints the invocation and acknowledges its I. No hub method runs, so the
                // client never gets a result (R) or an error (E), not even for a method name that
                // a real SignalR hub would reject.
                case "send":
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var invocation = JObject.Parse(HttpUtility.ParseQueryString(body)["data"]);
                    var arguments = (JArray)invocation["A"] ?? new JArray();
                    Print(string.Join(" ", new[] { (string)invocation["M"] }.Concat(arguments.Select(a => a.ToString(Formatting.None)))));
                    ReplyJson(context, new JObject { ["I"] = invocation["I"] });
                    return;
                case "abort":
                    connections.TryRemove(conn.Id, out conn);
                    Print("disconnected");
                    Reply(context, 200, "text/plain", "");
                    return;
                case "ping":
                    ReplyJson(context, new JObject { ["Response"] = "pong" });
                    return;
                default:
                    Reply(context, 404, "text/plain", "not found");
                    return;
            }
        }

        /// <summary>
        /// Holds the poll until there are messages for the connection, or answers none after a while.
        /// </summary>
        private static void Poll(HttpListenerContext context, Connection conn)
        {
            var messages = new JArray();
            JObject message;
            // An empty poll is answered after 20 seconds, whereas a real SignalR long-polling
            // request is held up to the ConnectionTimeout, which is 110 seconds in the negotiate
            // reply.
            if (conn.Outbox.TryTake(out message, TimeSpan.FromSeconds(20)))
            {
                messages.Add(message);
                while (conn.Outbox.TryTake(out message))
                    messages.Add(message);
            }
            int id = Interlocked.Increment(ref conn.MessageId);
            ReplyJson(context, new JObject { ["C"] = $"d-{id}", ["M"] = messages });
        }

        #endregion
    }
}
