// Stand-in, not the program's own code: the PC-POS card terminal service (a bank's server that drives a
// card terminal on the shop's counter) that 001's PosService calls at Configuration:PcPosIdentityAddress
// (connect/token) and Configuration:PcPosAddress (v1/PcPosTransaction/...). No terminal, card or bank can be
// had here; this plays the service: it issues tokens to a caller that sends client credentials, identifiers
// to a caller with a token it issued, and answers a payment on an identifier it issued for the amount asked,
// with its own RRN, trace number and masked card. Nothing is paid: no card is charged anywhere.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;

namespace Stubs.WebServices;

public static class PcPosService
{
    public static void Map(WebApplication app)
    {
        var terminal = new PcPosTerminal();

        // A password grant, form-encoded, from a client named by a Basic Authorization header.
        app.MapPost("/connect/token", async (HttpRequest request) =>
        {
            var clientCredentials = Credentials(request, "Basic");
            if (clientCredentials == null)
                return Results.Json(new { error = "invalid_client", error_description = "client credentials (Basic) are required" }, statusCode: 401);
            if (!request.HasFormContentType)
                return Results.Json(new { error = "invalid_request", error_description = "a form-encoded body is required" }, statusCode: 400);
            var form = await request.ReadFormAsync();
            if (form["grant_type"] != "password")
                return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
            string userName = form["username"];
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(form["password"]))
                return Results.Json(new { error = "invalid_grant", error_description = "user name and password are required" }, statusCode: 400);

            var token = terminal.IssueToken(clientCredentials, userName);
            return Results.Json(new { access_token = token, token_type = "Bearer", scope = (string)form["scope"] });
        });

        app.MapPost("/v1/PcPosTransaction/ReciveIdentifier", (HttpRequest request) =>
        {
            var token = Credentials(request, "Bearer");
            if (!terminal.HasToken(token))
                return Results.Json(Failure(7, "unknown or missing token"), statusCode: 401);
            return Results.Json(Success(new { Identifier = terminal.IssueIdentifier(token) }));
        });

        app.MapPost("/v1/PcPosTransaction/StartPayment", async (HttpRequest request) =>
        {
            var token = Credentials(request, "Bearer");
            if (!terminal.HasToken(token))
                return Results.Json(Failure(7, "unknown or missing token"), statusCode: 401);
            var payment = await JsonSerializer.DeserializeAsync<PaymentRequest>(request.Body, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            // The codes are those the caller (PosService.GetErrorDescription) knows: 12 invalid transaction,
            // 9 invalid terminal, 92 different amounts, 13 invalid amount.
            if (payment == null || !terminal.TakeIdentifier(token, payment.Identifier))
                return Results.Json(Failure(12, "the identifier was not issued to this token, or was used"));
            if (string.IsNullOrWhiteSpace(payment.TerminalId))
                return Results.Json(Failure(9, "no terminal id"));
            if (payment.Price != null && payment.Amount != null && payment.Price != payment.Amount)
                return Results.Json(Failure(92, "Price and Amount differ"));
            if (!long.TryParse(payment.Amount ?? payment.Price, out var amount) || amount <= 0)
                return Results.Json(Failure(13, "the amount is not a positive whole number"));

            return Results.Json(Success(terminal.Pay(payment.TerminalId, payment.Identifier, amount)));
        });
    }

    /// <summary>The parameter of an Authorization header of the scheme given, or null.</summary>
    private static string Credentials(HttpRequest request, string scheme)
    {
        string header = request.Headers.Authorization;
        if (header == null || !header.StartsWith(scheme + " ", StringComparison.OrdinalIgnoreCase))
            return null;
        var value = header[(scheme.Length + 1)..].Trim();
        return value.Length == 0 ? null : value;
    }

    private static object Success(object data) => new { IsSuccess = true, ErrorCode = 0, ErrorDescription = (string)null, Data = data };

    private static object Failure(int errorCode, string description) => new { IsSuccess = false, ErrorCode = errorCode, ErrorDescription = description, Data = (object)null };

    private sealed class PaymentRequest
    {
        public string TerminalId { get; set; }
        public string Price { get; set; }
        public string Amount { get; set; }
        public string Identifier { get; set; }
    }

    /// <summary>What the service has issued and taken, in memory.</summary>
    private sealed class PcPosTerminal
    {
        private readonly ConcurrentDictionary<string, (string Client, string UserName)> _tokens = new();
        private readonly ConcurrentDictionary<string, string> _identifiers = new();
        private readonly ConcurrentDictionary<string, int> _traceNumbers = new();
        private long _lastRrn = DateTime.UtcNow.Ticks % 100_000_000_000;

        public string IssueToken(string client, string userName)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            _tokens[token] = (client, userName);
            return token;
        }

        public bool HasToken(string token) => token != null && _tokens.ContainsKey(token);

        public string IssueIdentifier(string token)
        {
            var identifier = Guid.NewGuid().ToString("N");
            _identifiers[identifier] = token;
            return identifier;
        }

        /// <summary>An identifier serves one payment, of the token it was issued to.</summary>
        public bool TakeIdentifier(string token, string identifier) =>
            identifier != null && ((ICollection<KeyValuePair<string, string>>)_identifiers).Remove(new(identifier, token));

        /// <summary>
        /// The card the customer holds to the terminal: the service shows its first six and last four
        /// digits. The RRN is the switch's reference (12 digits, one more each payment); the trace number
        /// is the terminal's own count of its payments.
        /// </summary>
        public Payment Pay(string terminalId, string identifier, long amount)
        {
            var card = RandomNumberGenerator.GetInt32(100_000, 1_000_000).ToString() + RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6")
                + RandomNumberGenerator.GetInt32(0, 10_000).ToString("D4");
            return new Payment
            {
                RRN = (Interlocked.Increment(ref _lastRrn) % 1_000_000_000_000).ToString("D12"),
                ResNum = identifier,
                CardMaskNumber = card[..6] + "******" + card[^4..],
                ResponseCode = "00",
                TerminalID = terminalId,
                CreateOn = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                TraceNumber = _traceNumbers.AddOrUpdate(terminalId, 1, (_, last) => last % 999_999 + 1).ToString("D6"),
                Amount = amount,
            };
        }
    }

    /// <summary>A payment answered; the fields the caller reads are those of its PosResultDto.</summary>
    private sealed class Payment
    {
        public string RRN { get; set; }
        public string ResNum { get; set; }
        public string CardMaskNumber { get; set; }
        public string ResponseCode { get; set; }
        public string TerminalID { get; set; }
        public string CreateOn { get; set; }
        public string TraceNumber { get; set; }
        public long Amount { get; set; }
    }
}
