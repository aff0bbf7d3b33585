// Stand-in, not the program's own code: the tax office behind the console client (stubs/TaxConsole), at
// Configuration:TaxApiAddress, for the direct route of TaxPayers (001 TaxDirectService): the console posts
// each command to <address>/<command> with the memory id in a "memoryId" header and prints the answer,
// which TaxDirectService reads as the console's output (its reader is case-sensitive: the answers keep the
// DTOs' member names). A call without the memory id, and an economic code that no invoice sent names, is
// refused with a plain-text reason and a 4xx status, which the console prints after "error:".
//   send           [TaxHeader ...]        -> [SendInvoiceResultDto ...]
//   inquiry        ["reference", ...]     -> [InquiryResultDto ...]
//   testconnection (no body)              -> what the office holds for the memory id
//   economiccode   {"economicCode": ...}  -> EconomicCodeInfoResultDto
using Microsoft.AspNetCore.Mvc;

namespace Stubs.WebServices;

internal static class TaxDirectOffice
{
    private sealed class EconomicCodeRequest
    {
        public string? economicCode { get; set; }
    }

    public static void Map(WebApplication app, TaxOffice office)
    {
        app.MapPost("/send", ([FromHeader] string? memoryId, [FromBody] List<TaxHeaderIn>? invoices) =>
        {
            if (string.IsNullOrWhiteSpace(memoryId)) return NoMemoryId();
            if (invoices == null || invoices.Count == 0) return Refused("no invoices were sent");
            // FactorType 1: the direct send (TaxSendType.Direct).
            return Results.Json(invoices.Select(x => TaxOffice.Answer(office.Take(x.ToInvoice(), memoryId), 1)).ToList());
        });

        app.MapPost("/inquiry", ([FromHeader] string? memoryId, [FromBody] List<string>? referenceNumbers) =>
        {
            if (string.IsNullOrWhiteSpace(memoryId)) return NoMemoryId();
            if (referenceNumbers == null || referenceNumbers.Count == 0) return Refused("no reference numbers were sent");
            return Results.Json(referenceNumbers.Select(office.Inquiry).ToList());
        });

        app.MapPost("/testconnection", ([FromHeader] string? memoryId) =>
            string.IsNullOrWhiteSpace(memoryId)
                ? NoMemoryId()
                : Results.Json(new { MemoryId = memoryId, Invoices = office.CountOf(memoryId) }));

        app.MapPost("/economiccode", ([FromHeader] string? memoryId, [FromBody] EconomicCodeRequest request) =>
        {
            if (string.IsNullOrWhiteSpace(memoryId)) return NoMemoryId();
            var code = request.economicCode?.Trim();
            if (string.IsNullOrEmpty(code) || office.Taxpayer(code) is not { } found)
                return Refused($"no taxpayer with economic code {code} is named in the invoices sent", StatusCodes.Status404NotFound);

            var invoice = found.Invoice.Invoice;
            // Known taxpayers are active; the type (person or legal) and postal code are a buyer's, as its invoice gave them.
            return Results.Json(new
            {
                NameTrade = (string?)null,
                TaxpayerStatus = "فعال",
                TaxpayerType = !found.IsBuyer ? null : invoice.BuyerType switch { 1 => "حقیقی", 2 => "حقوقی", _ => null },
                PostalcodeTaxpayer = found.IsBuyer ? invoice.BuyerPostalCode : null,
                AddressTaxpayer = (string?)null
            });
        });
    }

    private static IResult NoMemoryId() => Refused("no memory id was sent");

    private static IResult Refused(string reason, int status = StatusCodes.Status400BadRequest) => Results.Text(reason, statusCode: status);
}
