// Stand-in, not the program's own code: the maker's cloud services that 001's TalrozaService calls, each a
// POST of JSON to Configuration:ApiAddress + "/" + the service's name. The maker's servers can't be reached
// here; this serves the services that the built program calls, and no others:
// - licence, lock and activation: always refused, with an error status and a Message that the program passes
//   on; no licence, lock or activation is ever given here;
// - the wallet: unpaid; no balance, and a portal session the program disconnected is not known any more;
// - polls, the dictionary, versions, tax lists and the cloud reports: answered from what this stand-in holds,
//   which is only what the program sent it (poll answers, dictionaries); what nothing sent it is an empty
//   list, or null where the caller reads null as nothing.
using System.Collections.Concurrent;
using System.Text.Json;

namespace Stubs.WebServices;

public static class CloudService
{
    public static void Map(WebApplication app)
    {
        var cloud = new CloudStore();

        foreach (var name in new[] { "GetLockDetails", "GetMenuIdByTechnicalCode", "GetLockSerialInfo", "SetLockSerialLog", "DeactiveLockSerial", "UpdateLicenseInfo" })
        {
            app.MapPost("/" + name, async (HttpRequest request) =>
            {
                var lockSerial = Text(await BodyAsync(request), "lockSerial");
                return Refuse(403, $"{name}: the licence service refuses: no licence, lock or activation is given here"
                    + (string.IsNullOrEmpty(lockSerial) ? " (no lock serial sent)" : $" (lock serial {lockSerial})"), "licence stand-in");
            });
        }

        // The wallet: the program names a wallet's portal session by the key it was given.
        app.MapPost("/GetWalletBalance", async (HttpRequest request) =>
        {
            var session = Text(await BodyAsync(request), "userSessionId");
            if (string.IsNullOrEmpty(session))
                return Refuse(400, "no wallet session (userSessionId) sent", "wallet stand-in");
            if (cloud.DisconnectedSessions.ContainsKey(session))
                return Refuse(404, $"the wallet session {session} was disconnected from the portal", "wallet stand-in");
            return Results.Json(0);
        });
        app.MapPost("/DisconnectPortal", async (HttpRequest request) =>
        {
            var session = Text(await BodyAsync(request), "userSessionId");
            if (string.IsNullOrEmpty(session))
                return Refuse(400, "no wallet session (userSessionId) sent", "wallet stand-in");
            cloud.DisconnectedSessions[session] = DateTime.Now;
            return Results.Json(true);
        });

        // Polls are written at the maker's; nothing sends one here, so no lock has a poll. Answers are kept,
        // one a user and poll under the lock serial sent (empty when none).
        app.MapPost("/GetPollData", () => Results.Json<object>(null));
        app.MapPost("/InsertPollAnswer", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request);
            var answer = Field(body, "PollAnswer");
            if (answer is not { ValueKind: JsonValueKind.Object })
                return Refuse(400, "no poll answer (PollAnswer) sent", "poll stand-in");
            var key = (Text(body, "lockSerial") ?? "", Text(answer.Value, "CodeType"), Text(answer.Value, "NameUser"));
            cloud.PollAnswers[key] = body.Clone();
            return Results.Json(true);
        });

        // The dictionary: the translations sent for a language, by token code.
        app.MapPost("/CreateDictionary", async (HttpRequest request) =>
        {
            var body = await BodyAsync(request);
            var lang = Text(body, "lang");
            if (string.IsNullOrEmpty(lang))
                return Results.Json(Response(false, true, "no language (lang) sent"));
            var translations = cloud.Dictionaries.GetOrAdd(lang, _ => new ConcurrentDictionary<long, string>());
            if (Field(body, "translates") is { ValueKind: JsonValueKind.Array } items)
            {
                foreach (var item in items.EnumerateArray())
                {
                    if (long.TryParse(Text(item, "TokenCode"), out var tokenCode))
                        translations[tokenCode] = Text(item, "Translate");
                }
            }
            return Results.Json(Response(true, false, "saved"));
        });
        app.MapPost("/GetAllDictionary", async (HttpRequest request) =>
        {
            var lang = Text(await BodyAsync(request), "lang") ?? "";
            var items = cloud.Dictionaries.TryGetValue(lang, out var translations)
                ? translations.OrderBy(x => x.Key).Select(x => new { TokenCode = x.Key, Name = (string)null, Value = x.Value, Lang = lang }).ToArray()
                : [];
            return Results.Json(Response(items));
        });

        // Versions, the tax office's rate and unit lists and the cloud's reports are kept at the maker's from
        // what other programs send there; the program sends none of them here, so each list is empty and
        // a module has no last version.
        app.MapPost("/GetAllVersionChange", () => Results.Json(Response(Array.Empty<object>())));
        app.MapPost("/GetLastVersionName", () => Results.Json(Response<string>(null)));
        app.MapPost("/GetProductTaxList", () => Results.Json(Array.Empty<object>()));
        app.MapPost("/GetUnitTaxList", () => Results.Json(Array.Empty<object>()));
        foreach (var name in new[] { "GetCloudError", "GetCloudWebError", "GetCloudInvoiceCount", "GetCloudRequest", "GetCloudRequestDetail", "GetValtelixTicket", "GetWebRequest" })
            app.MapPost("/" + name, () => Results.Json(Response(Array.Empty<object>())));
    }

    /// <summary>The program's BaseCommandResponse, as the callers that read one read it.</summary>
    private static object Response<T>(T data, bool error = false, string message = "") =>
        new { Data = data, Message = message, Description = "", Error = error };

    /// <summary>An error status with the Message and Description that the program reads from a refusal.</summary>
    private static IResult Refuse(int status, string message, string description) =>
        Results.Json(new { Message = message, Description = description }, statusCode: status);

    private static async Task<JsonElement> BodyAsync(HttpRequest request)
    {
        try
        {
            using var document = await JsonDocument.ParseAsync(request.Body);
            return document.RootElement.Clone();
        }
        catch (JsonException)
        {
            return default;
        }
    }

    private static JsonElement? Field(JsonElement element, string name)
    {
        if (element.ValueKind != JsonValueKind.Object)
            return null;
        foreach (var property in element.EnumerateObject())
        {
            if (property.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                return property.Value;
        }
        return null;
    }

    private static string Text(JsonElement element, string name) => Field(element, name) switch
    {
        { ValueKind: JsonValueKind.String } value => value.GetString(),
        { ValueKind: JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False } value => value.GetRawText(),
        _ => null,
    };

    /// <summary>What the program sent, in memory.</summary>
    private sealed class CloudStore
    {
        public ConcurrentDictionary<string, DateTime> DisconnectedSessions { get; } = new();
        public ConcurrentDictionary<(string LockSerial, string PollCode, string UserName), JsonElement> PollAnswers { get; } = new();
        public ConcurrentDictionary<string, ConcurrentDictionary<long, string>> Dictionaries { get; } = new();
    }
}
