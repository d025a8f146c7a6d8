// Stand-in for the GarraLia control station, the server that commands the backup agents: it
// serves, on this machine, what GarraLia.ServiceCommon's HttpProtocolProvider asks
// under /computers/{computerId}/: the queued actions one by one (each handed out once, in order),
// their status updates, the user info, the account configuration and its version, and the backup
// sets. Its state is a JSON file: {"actions":[{"Id":1,"Action":"RUN_BACKUP","JsonParams":"{...}"}],
// "userInfo":{...}, "configuration":{...}, "configurationVersion":"13", "saveSets":[...]}.
//   GarraLia.ControlStationServer.exe <state.json> [prefix, default http://127.0.0.1:8580/]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GarraLia.ControlStationServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            JObject state = JObject.Parse(File.ReadAllText(args[0]));
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://127.0.0.1:8580/");
            listener.Start();
            Console.WriteLine("Control station stand-in listening on " + listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(state, context);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Handle(JObject state, HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Skip(2).ToArray();
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string route = request.HttpMethod + " " + string.Join("/", path.Select(p => p.All(char.IsDigit) ? "{id}" : p));
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " " + body);
            JArray actions = (JArray) (state["actions"] ?? (state["actions"] = new JArray()));
            switch (route)
            {
                case "GET actions/next":
                    JObject next = actions.OfType<JObject>().FirstOrDefault(a => (string) a["Status"] == null);
                    if (next == null)
                    {
                        context.Response.StatusCode = 204;
                        return;
                    }
                    next["Status"] = "SENT";
                    Reply(context, next.ToString());
                    return;
                case "PUT actions/{id}":
                    JObject action = actions.OfType<JObject>().Single(a => (string) a["Id"] == path[1]);
                    action["Status"] = JObject.Parse(body)["Status"];
                    return;
                case "GET userinfo":
                    Reply(context, (state["userInfo"] ?? new JObject()).ToString());
                    return;
                case "GET configuration":
                    Reply(context, (state["configuration"] ?? new JObject()).ToString());
                    return;
                case "GET configuration/version":
                    Reply(context, (string) state["configurationVersion"] ?? "0");
                    return;
                case "GET savesets":
                    bool all = request.QueryString["includeInactive"] == "true";
                    Reply(context, new JArray(((JArray) state["saveSets"] ?? new JArray()).OfType<JObject>()
                        .Where(s => all || (string) s["Status"] != "Inactive")).ToString());
                    return;
                case "POST savesets/{id}/activate":
                    JObject saveSet = ((JArray) state["saveSets"]).OfType<JObject>().Single(s => (string) s["Id"] == path[1]);
                    saveSet["Status"] = "Active";
                    saveSet["Name"] = JObject.Parse(body)["Name"];
                    return;
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
        }

        private static void Reply(HttpListenerContext context, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
