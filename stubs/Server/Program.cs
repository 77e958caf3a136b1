// Stand-in for the lab's web services: the answers the scripts expect, computed from each request and the small
// data files in DataDir (setting, or WUNDTSLAB_SERVER_DATA). What it stores is written there too.
// It listens on 127.0.0.1 only. The licence server part always refuses: it never finds a licence.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

var builder = WebApplication.CreateBuilder(args); // `dotnet run --project` starts it in its own folder
string dataDir = Environment.GetEnvironmentVariable("WUNDTSLAB_SERVER_DATA")
    ?? Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["DataDir"] ?? "data");
var app = builder.Build();
object fileLock = new object();

string[][] Rows(string file) => File.ReadLines(Path.Combine(dataDir, file))
    .Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(';').Select(c => c.Trim()).ToArray()).ToArray();
JsonObject[] Stored(string file) => !File.Exists(Path.Combine(dataDir, file)) ? new JsonObject[0]
    : File.ReadLines(Path.Combine(dataDir, file)).Where(l => l.Trim() != "").Select(l => JsonNode.Parse(l).AsObject()).ToArray();
var readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
void Store(string file, JsonNode line) { lock (fileLock) File.AppendAllText(Path.Combine(dataDir, file), line.ToJsonString(readable) + "\n"); }
async Task<string> Body(HttpRequest r) => await new StreamReader(r.Body).ReadToEndAsync();
async Task<Func<string, string>> Form(HttpRequest r)
{
    var f = QueryHelpers.ParseQuery(await Body(r));
    return k => f.TryGetValue(k, out StringValues v) && v.ToString().Trim() != "" ? v.ToString() : null;
}

app.MapGet("/", () => "Wundt's Lab web services stand-in");

async Task<string> ValidateUser(HttpRequest r)
{
    var f = await Form(r);
    var user = Rows("users.txt").FirstOrDefault(u => string.Equals(u[0], f("id"), StringComparison.OrdinalIgnoreCase));
    if (user == null) return "Status:USER_NOT_EXISTS";
    return user[1] == f("pass") ? "Status:GRANTED_ACCESS," + user[2] + "," + user[3] : "Status:TRY_AGAIN";
}
app.MapPost("/Wundts-lab/validateuser.php", ValidateUser);
app.MapPost("/labuser/Wundts-lab/validateuser.php", ValidateUser);

// No licence rows exist here: a licence query finds none; the workspace query looks at the registered workspaces.
app.MapPost("/Wundts-lab/loadLicense.php", async (HttpRequest r) =>
{
    var f = await Form(r);
    if (f("serial") == null) return Results.Text("MISSING_SERIAL", statusCode: 400);
    if (f("only_workspace") != null)
        return Results.Text(Stored("workspaces.jsonl").Any(w => (string)w["serial_pc"] == f("serial"))
            ? "WORKSPACE_ALREADY_REGISTERED" : "PROCEED_TO_REGISTER_WS");
    return f("client") != null ? Results.Text("Found:_0_Results") : Results.Text("MISSING_CLIENT", statusCode: 400);
});

app.MapPost("/Wundts-lab/registerNewWorkspace.php", async (HttpRequest r) =>
{
    var form = QueryHelpers.ParseQuery(await Body(r));
    string[] needed = { "client_register", "serial_pc", "correo_pc", "pais_pc", "ciudad_pc", "ip_global_inicial" };
    if (needed.Any(k => !form.TryGetValue(k, out StringValues v) || v.ToString().Trim() == "")) return "NOT_INSERTED_VERIFY";
    lock (fileLock)
    {
        if (Stored("workspaces.jsonl").Any(w => (string)w["serial_pc"] == form["serial_pc"].ToString())) return "NOT_INSERTED_VERIFY";
        var ws = new JsonObject();
        foreach (var kv in form) ws[kv.Key] = kv.Value.ToString();
        Store("workspaces.jsonl", ws);
    }
    return "SUCCESFULLY_INSERTED";
});

app.MapPost("/Wundts-lab/checkNotifications.php", async (HttpRequest r) =>
{
    if (!int.TryParse((await Form(r))("version"), out int posted)) return Results.Text("INVALID_VERSION", statusCode: 400);
    var v = Rows("version.txt")[0];
    return Results.Text(posted < int.Parse(v[0]) ? "1_ROW_FOUND," + v[1] + "," + v[2] + "," + v[3] : "0_ROWS_FOUND");
});

app.MapGet("/lab/Wundts-lab/services/mono_data/wl_get_group_code.php", (string code) =>
{
    var c = Rows("groupcodes.txt").FirstOrDefault(g => g[0] == code?.Trim());
    return c == null ? Results.Json(new { result = "NOT_FOUND" }) : Results.Json(new { result = "OK", date = c[1], test = c[2] });
});

async Task<IResult> StoreResult(HttpRequest r, string service)
{
    JsonNode body;
    try { body = JsonNode.Parse(await Body(r)); } catch (JsonException) { return Results.Text("INVALID_JSON", statusCode: 400); }
    Store("results.jsonl", new JsonObject { ["service"] = service, ["received"] = DateTime.Now.ToString("s"), ["body"] = body });
    return Results.Text("RESULT_STORED," + ((body as JsonObject)?["cod_uniq_group_res"]?.ToString() ?? service));
}
app.MapPost("/Wundts-lab/services/mono_data/wl_res_experiment_wr.php", (HttpRequest r) => StoreResult(r, "wl_res_experiment_wr"));
app.MapPost("/Wundts-lab/services/mono_data/wl_res_absolute_ide_wr.php", (HttpRequest r) => StoreResult(r, "wl_res_absolute_ide_wr"));

app.MapGet("/lab/Wundts-lab/services/mono_data/wl_get_location.php", (HttpContext ctx) =>
{
    IPAddress ip = ctx.Connection.RemoteIpAddress;
    if (ip != null && ip.IsIPv4MappedToIPv6) ip = ip.MapToIPv4();
    var g = Rows("geolocation.txt").FirstOrDefault(l => IPAddress.TryParse(l[0], out IPAddress a) && a.Equals(ip));
    return g == null ? Results.NotFound(new { error = "UNKNOWN_ADDRESS", ip = ip?.ToString() })
        : Results.Json(new { ip = ip.ToString(), country_name = g[1], region = g[2] });
});

app.Run();
