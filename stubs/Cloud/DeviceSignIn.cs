// Stand-in for the vendor cloud's user sign-in (not the real service): the device sign-in the web console's cloud link
// dialog starts (POST /oauth/device/code gives a user code; the user confirms it on GET/POST /activate; the console polls
// POST /oauth/token with the device code's grant), and the signed-in user's sites (GET /api/sites: the one site of the
// installation this stand-in holds). Served on the HTTPS port and, with --HttpPort, on plain HTTP (Mono, which runs the
// console, doesn't trust the self-signed certificate).
using System.Collections.Concurrent;
using System.Net;

namespace Cloud;

public class DeviceSignInStore
{
    public record Pending(string UserCode, DateTime Expires)
    {
        public bool Confirmed { get; set; }
    }

    private readonly ConcurrentDictionary<string, Pending> _byDeviceCode = new();

    public (string DeviceCode, string UserCode) Start()
    {
        var deviceCode = Guid.NewGuid().ToString("N");
        var userCode = Convert.ToHexString(Guid.NewGuid().ToByteArray()[..4]);
        _byDeviceCode[deviceCode] = new Pending(userCode, DateTime.UtcNow.AddMinutes(15));
        return (deviceCode, userCode);
    }

    public bool Confirm(string userCode)
    {
        var pending = _byDeviceCode.Values.FirstOrDefault(p => p.UserCode == userCode && p.Expires > DateTime.UtcNow);
        if (pending == null)
            return false;
        pending.Confirmed = true;
        return true;
    }

    /// <summary>"ok" once confirmed (the code is then used up), "authorization_pending" before, "expired_token" otherwise.</summary>
    public string Poll(string deviceCode)
    {
        if (deviceCode == null || !_byDeviceCode.TryGetValue(deviceCode, out var pending) || pending.Expires < DateTime.UtcNow)
            return "expired_token";
        if (!pending.Confirmed)
            return "authorization_pending";
        _byDeviceCode.TryRemove(deviceCode, out _);
        return "ok";
    }
}

public static class DeviceSignInEndpoints
{
    public const string DeviceCodeGrant = "urn:ietf:params:oauth:grant-type:device_code";

    public static void MapDeviceSignIn(this WebApplication app)
    {
        app.MapPost("/oauth/device/code", (HttpRequest request, DeviceSignInStore store) =>
        {
            var (deviceCode, userCode) = store.Start();
            var host = $"{request.Scheme}://{request.Host}";
            return Results.Json(new { device_code = deviceCode, user_code = userCode, verification_uri = host + "/activate",
                verification_uri_complete = host + "/activate?user_code=" + userCode, expires_in = 900, interval = 5 });
        });
        app.MapGet("/activate", (string user_code) => Results.Content(
            $"<html><body><form method=\"post\" action=\"activate\"><p>Confirm the sign-in of user code <b>{WebUtility.HtmlEncode(user_code)}</b>?</p>" +
            $"<input type=\"hidden\" name=\"user_code\" value=\"{WebUtility.HtmlEncode(user_code)}\"/><button type=\"submit\">Confirm</button></form></body></html>", "text/html"));
        app.MapPost("/activate", async (HttpRequest request, DeviceSignInStore store) =>
        {
            var form = await request.ReadFormAsync();
            return store.Confirm(form["user_code"])
                ? Results.Content("<html><body><p>Signed in. You can close this window.</p></body></html>", "text/html")
                : Results.Content("<html><body><p>Unknown or expired user code.</p></body></html>", "text/html", statusCode: 400);
        });
        app.MapGet("/api/sites", (HttpRequest request, EdgeStore edge, InstallationState state) =>
            !edge.IsValidBearer(request.Headers.Authorization)
                ? Results.Json(new { error = "invalid_token" }, statusCode: 401)
                : Results.Json(new[] { new { id = (string)state.Install["siteId"], name = (string)state.Install["companyName"] + " site" } }));
    }

    /// <summary>The token endpoint's answer to the device code grant: the user's token once the code is confirmed.</summary>
    public static IResult Token(Dictionary<string, string> fields, DeviceSignInStore store, EdgeStore edge)
    {
        fields.TryGetValue("device_code", out var deviceCode);
        var state = store.Poll(deviceCode);
        if (state != "ok")
            return Results.Json(new { error = state }, statusCode: 400);
        const int expiresIn = 3600;
        return Results.Json(new { access_token = edge.IssueToken(TimeSpan.FromSeconds(expiresIn)), refresh_token = Guid.NewGuid().ToString("N"), token_type = "Bearer", expires_in = expiresIn });
    }
}
