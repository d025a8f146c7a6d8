// Stand-in for the vendor's cloud (not the real service): what the on-prem cloud-link agent (071 LECServiceAgent.BL)
// calls besides the Syncer's services. gRPC: the edge-command stream (sends the commands it is given, keeps the
// agent's receipts), the health check, the round-trip producer (keeps the acknowledgements). HTTP: the region list
// (/sites), the installers' versions API (/versions), an OAuth client-credentials token endpoint (/oauth/token), the
// GraphQL API (/graphql, answered from the installation it holds) and an S3-style PUT/GET (/s3/{bucket}/{key}).
// Commands come from the file named by --EdgeCommands (a JSON array) or POST /edge/commands; GET /edge/commands,
// /roundtrip and /s3 show what it holds. No licence key is ever handed out.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Grpc.Core;
using Ralvorix.EdgeCommand.GRPC;
using Ralvorix.Health.GRPC;
using Ralvorix.Roundtrip.GRPC;

namespace Cloud;

/// <summary>One command for the agent: what to do with which entity, and the entity as JSON.</summary>
public record EdgeCommand(string MessageId, string OperationId, string Action, string EntityName, string Body);

/// <summary>The commands waiting for the agent, the receipts it sent, the round-trip messages and S3 objects it sent, the tokens handed out.</summary>
public class EdgeStore
{
    private readonly ConcurrentQueue<EdgeCommand> _pending = new();
    private readonly ConcurrentDictionary<string, EdgeCommand> _delivered = new();
    private readonly ConcurrentQueue<EdgeCommand> _acknowledged = new();
    private readonly ConcurrentQueue<RoundtripMessage> _roundtrip = new();
    private readonly ConcurrentDictionary<string, byte[]> _objects = new();
    private readonly ConcurrentDictionary<string, DateTime> _tokens = new();

    public EdgeStore(IConfiguration configuration)
    {
        var file = configuration["EdgeCommands"];
        if (!string.IsNullOrEmpty(file))
            foreach (var command in JsonNode.Parse(File.ReadAllText(file))!.AsArray())
                Add(command!.AsObject());
    }

    /// <summary>Queues a command given as {action, entityName, body, messageId?, operationId?}; returns it.</summary>
    public EdgeCommand Add(JsonObject command)
    {
        var messageId = (string)command["messageId"] ?? Guid.NewGuid().ToString();
        var edgeCommand = new EdgeCommand(messageId, (string)command["operationId"] ?? messageId, (string)command["action"],
            (string)command["entityName"], command["body"]?.ToJsonString() ?? "{}");
        _pending.Enqueue(edgeCommand);
        return edgeCommand;
    }

    /// <summary>The next command, handed out under a new receipt handle; null when the queue is empty.</summary>
    public (string Receipt, EdgeCommand Command)? Next()
    {
        if (!_pending.TryDequeue(out var command))
            return null;
        var receipt = Guid.NewGuid().ToString("N");
        _delivered[receipt] = command;
        return (receipt, command);
    }

    /// <summary>A receipt ends a delivered command; an unknown receipt is refused.</summary>
    public bool Acknowledge(string receipt)
    {
        if (!_delivered.TryRemove(receipt, out var command))
            return false;
        _acknowledged.Enqueue(command);
        return true;
    }

    public object Commands() => new { pending = _pending.ToArray(), delivered = _delivered.Values.ToArray(), acknowledged = _acknowledged.ToArray() };

    public void AddRoundtrip(IEnumerable<RoundtripMessage> messages) { foreach (var message in messages) _roundtrip.Enqueue(message); }

    public IEnumerable<RoundtripMessage> Roundtrip() => _roundtrip;

    public void PutObject(string key, byte[] data) => _objects[key] = data;

    public byte[] GetObject(string key) => _objects.TryGetValue(key, out var data) ? data : null;

    public IEnumerable<object> Objects() => _objects.Select(o => new { key = o.Key, size = o.Value.Length });

    public string IssueToken(TimeSpan lifetime)
    {
        var token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) + Convert.ToBase64String(Guid.NewGuid().ToByteArray());
        _tokens[token] = DateTime.UtcNow.Add(lifetime);
        return token;
    }

    /// <summary>True for "Bearer &lt;token&gt;" of a token handed out and not expired.</summary>
    public bool IsValidBearer(string authorization) =>
        authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
        && _tokens.TryGetValue(authorization[7..], out var until) && until > DateTime.UtcNow;
}

public class EdgeCommandStreamService(EdgeStore store) : EdgeCommandService.EdgeCommandServiceBase
{
    /// <summary>
    /// The agent opens with an empty request; each command goes out under a receipt handle and waits for the agent's
    /// receipt before the next one; an empty response ends the queue.
    /// </summary>
    public override async Task Stream(IAsyncStreamReader<EdgeCommandServiceStreamRequest> requestStream, IServerStreamWriter<EdgeCommandServiceStreamResponse> responseStream, ServerCallContext context)
    {
        if (!store.IsValidBearer(context.RequestHeaders.GetValue("authorization")))
            throw new RpcException(new Status(StatusCode.Unauthenticated, "no valid access token"));
        if (!await requestStream.MoveNext(context.CancellationToken))
            return;
        while (store.Next() is { } next)
        {
            await responseStream.WriteAsync(new EdgeCommandServiceStreamResponse
            {
                ReceiptHandle = next.Receipt, MessageId = next.Command.MessageId, OperationId = next.Command.OperationId ?? string.Empty,
                Action = next.Command.Action ?? string.Empty, EntityName = next.Command.EntityName ?? string.Empty, Body = next.Command.Body
            });
            if (!await requestStream.MoveNext(context.CancellationToken) || !store.Acknowledge(requestStream.Current.ReceiptHandle))
                return;
        }
        await responseStream.WriteAsync(new EdgeCommandServiceStreamResponse());
    }
}

public class HealthService : Health.HealthBase
{
    public override Task<HealthCheckResponse> Check(HealthCheckRequest request, ServerCallContext context) =>
        Task.FromResult(new HealthCheckResponse { Status = HealthCheckResponse.Types.ServingStatus.Serving });
}

public class RoundtripProducerService(EdgeStore store) : RoundtripProducer.RoundtripProducerBase
{
    public override Task<SendRoundtripResponse> SendRoundtrip(SendRoundtripRequest request, ServerCallContext context)
    {
        store.AddRoundtrip(request.Messages);
        return Task.FromResult(new SendRoundtripResponse { Accepted = request.Messages.Count });
    }
}

/// <summary>The installation the GraphQL API answers about: the fields of the read queries, kept as a JSON object.</summary>
public class InstallationState
{
    public JsonObject Install { get; } = new()
    {
        ["siteId"] = Guid.NewGuid().ToString(), ["installationId"] = Guid.NewGuid().ToString(), ["installkey"] = Guid.NewGuid().ToString(),
        ["displayName"] = Environment.MachineName, ["description"] = "local stand-in installation", ["status"] = "ACTIVE",
        ["fqdn"] = Environment.MachineName, ["companyName"] = "Local", ["license"] = null, ["dualMode"] = false,
        ["encryptionKey"] = null, ["initialPush"] = new JsonObject { ["totalAssets"] = 0, ["completedAssets"] = 0 }
    };
}

public static class EdgeEndpoints
{
    public static void MapEdge(this WebApplication app)
    {
        app.MapGrpcService<EdgeCommandStreamService>();
        app.MapGrpcService<HealthService>();
        app.MapGrpcService<RoundtripProducerService>();

        app.MapPost("/edge/commands", async (HttpRequest request, EdgeStore store) =>
        {
            var node = await JsonNode.ParseAsync(request.Body);
            var commands = node is JsonArray array ? array.Select(c => store.Add(c!.AsObject())).ToList() : [store.Add(node!.AsObject())];
            return Results.Ok(commands);
        });
        app.MapGet("/edge/commands", (EdgeStore store) => store.Commands());
        app.MapGet("/roundtrip", (EdgeStore store) => store.Roundtrip().Select(m => new { m.App, m.Target, m.Path, m.PushEntityJson, m.ApiOption, m.FinishedStatus, m.MetricsEntityJson }));

        // The region list: this stand-in is the one (main) region; every address points back at it.
        app.MapGet("/sites", (HttpRequest request, IConfiguration configuration) =>
        {
            var host = request.Host.ToString();
            return new[] { new { Region = "local", IsMain = true, EdgeGrpcUrl = host, EdgeGraphQLUrl = $"https://{host}/graphql",
                AuthenticationUrl = $"https://{host}/oauth/token", AuthenticationAudience = configuration["Audience"] ?? "local-cloud",
                InstallersVersionApiUrl = $"https://{host}/versions" } };
        });
        app.MapGet("/versions", (IConfiguration configuration) => new[] { new { Version = configuration["MinimumServiceVersion"] ?? "1.0.0.0",
            EnvironmentName = "Live", ReleasedOn = DateTime.UtcNow.Date } });

        // OAuth client credentials (form or JSON): any client id and secret are taken unless --ClientId/--ClientSecret name one.
        app.MapPost("/oauth/token", async (HttpRequest request, EdgeStore store, IConfiguration configuration, DeviceSignInStore signIns) =>
        {
            var fields = request.HasFormContentType
                ? (await request.ReadFormAsync()).ToDictionary(f => f.Key, f => (string)f.Value)
                : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(await new StreamReader(request.Body).ReadToEndAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
            if (fields.TryGetValue("grant_type", out var grant) && grant == DeviceSignInEndpoints.DeviceCodeGrant)
                return DeviceSignInEndpoints.Token(fields, signIns, store);
            fields.TryGetValue("client_id", out var clientId);
            fields.TryGetValue("client_secret", out var clientSecret);
            if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(clientSecret)
                || (configuration["ClientId"] is { } id && id != clientId) || (configuration["ClientSecret"] is { } secret && secret != clientSecret))
                return Results.Json(new { error = "access_denied", error_description = "Unknown client" }, statusCode: 401);
            const int expiresIn = 3600;
            return Results.Json(new { access_token = store.IssueToken(TimeSpan.FromSeconds(expiresIn)), token_type = "Bearer", expires_in = expiresIn });
        });

        app.MapPut("/s3/{bucket}/{**key}", async (string bucket, string key, HttpRequest request, EdgeStore store) =>
        {
            using var data = new MemoryStream();
            await request.Body.CopyToAsync(data);
            store.PutObject($"{bucket}/{key}", data.ToArray());
            return Results.Ok();
        });
        app.MapGet("/s3/{bucket}/{**key}", (string bucket, string key, EdgeStore store) =>
            store.GetObject($"{bucket}/{key}") is { } data ? Results.Bytes(data) : Results.NotFound());
        app.MapGet("/s3", (EdgeStore store) => store.Objects());

        // The cloud prerequisites check reaches the GraphQL and token addresses with a plain GET.
        app.MapGet("/graphql", () => Results.Text("POST a GraphQL query here."));
        app.MapGet("/oauth/token", () => Results.Text("POST the client credentials here."));
        app.MapPost("/graphql", async (HttpRequest request, EdgeStore store, InstallationState state) =>
        {
            if (!store.IsValidBearer(request.Headers.Authorization))
                return Results.Json(new { errors = new[] { new { message = "Unauthorized", extensions = new { errorType = "CLIENT_ERROR" } } } });
            var body = (await JsonNode.ParseAsync(request.Body))!.AsObject();
            return Results.Json(AnswerGraphQL((string)body["query"] ?? string.Empty, body["variables"] as JsonObject ?? new JsonObject(), state.Install));
        });
    }

    /// <summary>
    /// Answers the queries and mutations the agent sends (GraphQlRequestContracts), found by their root fields, from
    /// the installation held. The licence queries get no key.
    /// </summary>
    private static JsonObject AnswerGraphQL(string query, JsonObject variables, JsonObject install)
    {
        bool Has(string field) => Regex.IsMatch(query, @"\b" + field + @"\b");
        JsonObject Error(string message) => new() { ["data"] = null, ["errors"] = new JsonArray(new JsonObject { ["message"] = message, ["extensions"] = new JsonObject { ["errorType"] = "BAD_REQUEST" } }) };
        JsonObject Data(string field, JsonNode value) => new() { ["data"] = new JsonObject { [field] = value } };

        if (query.TrimStart().StartsWith("mutation"))
        {
            if (Has("configureDualMode")) { install["mode"] = "dual"; return Data("configureDualMode", (string)install["mode"]); }
            if (Has("updateEncryptionKey")) { install["encryptionKey"] = (string)variables["key"]; return Data("updateEncryptionKey", true); }
            if (Has("installationUnlink")) { install["status"] = "UNLINKED"; return Data("installationUnlink", new JsonObject { ["ok"] = true }); }
            if (Has("installationUnsync")) { install["status"] = "UNSYNCED"; return Data("installationUnsync", new JsonObject { ["ok"] = true }); }
            if (Has("install")) { install[(string)variables["key"] ?? "unknown"] = (string)variables["value"]; return Data("install", new JsonObject { ["ok"] = true }); }
            return Error("Unknown mutation");
        }
        if (Has("installSettings")) return Data("installSettings", new JsonObject { ["digitalLicense"] = null });
        if (Has("licensing")) return Error("No licence is available for this installation");
        if (Has("initialPush")) return Data("install", new JsonObject { ["initialPush"] = install["initialPush"]!.DeepClone() });
        if (Has("site") && Has("ralvorix"))
            return (string)variables["siteId"] == (string)install["siteId"]
                ? Data("ralvorix", new JsonObject { ["site"] = install.DeepClone() })
                : Error("Site not found");
        if (Has("install")) return Data("install", install.DeepClone());
        return Error("Unknown query");
    }
}
