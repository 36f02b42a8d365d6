// STAND-IN, not part of the product: the hub server (SignalR hub "RennerexHub") and the Monitor Service that the
// tray app talks to are outside this project. This console program replaces both on 127.0.0.1 for runs and tests:
// - it serves the ASP.NET SignalR 2 protocol that the 2.4.2 client speaks over long polling (negotiate, connect,
//   start, send, poll, reconnect, abort; the other transports are refused so that the client falls back to it);
// - it prints each call that the tray app makes on the hub as one line: the method, then each argument as JSON;
// - it sends the hub commands typed on its standard input, one a line, to the connected tray apps:
//   GetInterfaces | DownloadMonitor <deviceId> <interfaceType> <accessToken> | GetConfig <deviceId> |
//   WriteConfig <deviceId> <json> | TryBasicConfigure <deviceId> <json> | SetCulture <name> | ExitTrayApp
//
// Usage: HubStandIn.exe <port>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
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

        #region SignalR

        private static void HandleSignalR(HttpListenerContext context, string action)
        {
            NameValueCollection query = context.Request.QueryString;
            string transport = query["transport"];
            if (action == "negotiate")
            {
                var connection = new Connection { Id = Guid.NewGuid().ToString(), GroupId = query["groupid"], ClientType = query["clienttype"] };
                connections[connection.Id] = connection;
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
