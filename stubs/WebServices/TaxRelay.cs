// Stand-in, not the program's own code: the tax relay at Configuration:TaxPayersAddress, which 001's
// TaxPayersService calls for SendInvoiceCommand, InquiryInvoiceCommand and TestConnectionInvoiceCommand
// (and so /SaleApi/InqueryTaxFactor). It takes the invoices for the office's store (TaxOffice.cs) and answers
// in BaseCommandResponse's shape: { Data, Message, Error }. The credentials it needs depend on the send type
// the program sends: direct (1) the memory id and private key; Keysan (2) the user name and password; Taxa (3)
// the memory id, user name and password. A call that lacks them is refused with Error set and its Message.
namespace Stubs.WebServices;

internal static class TaxRelay
{
    /// <summary>What the relay's callers send: the invoices (send) or reference numbers (inquiry), and the credentials.</summary>
    private sealed class RelayRequest
    {
        public List<TaxHeaderIn>? invoices { get; set; }
        public List<string>? referenceNumbers { get; set; }
        public string? memoryId { get; set; }
        public string? privateKey { get; set; }
        public string? taxApi { get; set; }
        public string? userName { get; set; }
        public string? password { get; set; }
        public int sendType { get; set; }
    }

    public static void Map(WebApplication app, TaxOffice office)
    {
        app.MapPost("/api/v2/sale/taxpayers/send", (RelayRequest request) =>
        {
            var missing = Missing(request.sendType, request.memoryId, request.privateKey, request.userName, request.password);
            if (missing != null) return Refused(missing);
            if (request.invoices == null || request.invoices.Count == 0) return Refused("no invoices were sent");

            var taxpayer = Taxpayer(request.memoryId, request.userName);
            var answers = request.invoices.Select(x => TaxOffice.Answer(office.Take(x.ToInvoice(), taxpayer), request.sendType)).ToList();
            return Answered(answers, $"{answers.Count(x => x.ReferenceNumber != null)} of {answers.Count} invoices were taken");
        });

        app.MapPost("/api/v2/sale/taxpayers/inquiry", (RelayRequest request) =>
        {
            var missing = Missing(request.sendType, request.memoryId, request.privateKey, request.userName, request.password);
            if (missing != null) return Refused(missing);
            if (request.referenceNumbers == null || request.referenceNumbers.Count == 0) return Refused("no reference numbers were sent");

            return Answered(request.referenceNumbers.Select(office.Inquiry).ToList(), "");
        });

        app.MapPost("/api/v2/sale/taxpayers/testconnection", (RelayRequest request) =>
        {
            if (string.IsNullOrWhiteSpace(request.memoryId) || string.IsNullOrWhiteSpace(request.privateKey))
                return Results.Json(new { Data = false, Message = "the memory id and the private key are required", Error = true });
            return Results.Json(new { Data = true, Message = $"connected: the office holds {office.CountOf(request.memoryId)} invoices of memory id {request.memoryId}", Error = false });
        });
    }

    /// <summary>What a send type needs that the call lacks, else null.</summary>
    private static string? Missing(int sendType, string? memoryId, string? privateKey, string? userName, string? password)
    {
        bool Empty(string? value) => string.IsNullOrWhiteSpace(value);
        return sendType switch
        {
            1 when Empty(memoryId) || Empty(privateKey) => "the direct send needs the memory id and the private key",
            2 when Empty(userName) || Empty(password) => "Keysan needs the user name and password",
            3 when Empty(memoryId) || Empty(userName) || Empty(password) => "Taxa needs the memory id, user name and password",
            1 or 2 or 3 => null,
            _ => $"unknown send type {sendType}"
        };
    }

    /// <summary>Whose invoices these are: the memory id, else (Keysan) the user.</summary>
    private static string Taxpayer(string? memoryId, string? userName) => string.IsNullOrWhiteSpace(memoryId) ? userName! : memoryId;

    internal static IResult Refused(string message) => Results.Json(new { Data = (object?)null, Message = message, Error = true });

    private static IResult Answered<T>(List<T> data, string message) => Results.Json(new { Data = data, Message = message, Error = false });
}
