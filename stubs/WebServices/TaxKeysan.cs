// Stand-in, not the program's own code: the Keysan tax provider that 001's KeysanService calls at the address
// the request (TaxApi) gives, for SendTaxPayersCommand with SendType Keysan. Its answers are KeysanResult's
// envelope { Data, Message, Error }:
//   identity/api/ServiceToken              { UserName, Password } -> Data { Token, RefreshToken }; both are needed
//   taxpayer/api/InvoiceExternalService_v6 [KeysanInvoiceDto ...], "Authorization: Bearer <Token>"
//                                          -> Data [ { UniqueId, TaxSerialNumber, TrackingId, Description, CommodityCode } ]
// An invoice goes to the office's store (TaxOffice.cs) as the user's: taken, it gets the tax id as its
// TaxSerialNumber and the reference number as its TrackingId; refused, it has no TaxSerialNumber and the
// reason in its Description (and the item's code in CommodityCode when an item made it). A call without a
// token the sign-in issued is refused with Error set and its Message.
namespace Stubs.WebServices;

internal static class TaxKeysan
{
    private sealed class TokenRequest
    {
        public string? UserName { get; set; }
        public string? Password { get; set; }
    }

    private sealed class KeysanInvoice
    {
        public string? InvoiceNumber { get; set; }
        public string? InvoiceDate { get; set; }
        public string? ReferenceTaxSerialNumber { get; set; }
        public int InvoiceType { get; set; }
        public int InvoicePattern { get; set; }
        public int InvoiceSubject { get; set; }
        public Guid UniqueId { get; set; }
        public int? BuyerType { get; set; }
        public string? BuyerNationalCode { get; set; }
        public string? BuyerEconomicCode { get; set; }
        public string? BuyerPostalCode { get; set; }
        public List<KeysanItem>? InvoiceItems { get; set; }
    }

    private sealed class KeysanItem
    {
        public string? CommodityCode { get; set; }
        public decimal Amount { get; set; }
        public decimal UnitPrice { get; set; }
    }

    public static void Map(WebApplication app, TaxOffice office)
    {
        app.MapPost("/identity/api/ServiceToken", (TokenRequest request) =>
        {
            if (string.IsNullOrWhiteSpace(request.UserName) || string.IsNullOrWhiteSpace(request.Password))
                return TaxRelay.Refused("the user name and password are required");
            return Results.Json(new
            {
                Data = new { Token = office.IssueToken("keysan", request.UserName), RefreshToken = office.IssueToken("keysan-refresh", request.UserName) },
                Message = "", Error = false
            });
        });

        app.MapPost("/taxpayer/api/InvoiceExternalService_v6", (HttpRequest http, List<KeysanInvoice>? invoices) =>
        {
            if (office.UserOf("keysan", http) is not { } user) return TaxRelay.Refused("the token is missing or was not issued by the sign-in");
            if (invoices == null || invoices.Count == 0) return TaxRelay.Refused("no invoices were sent");

            var data = invoices.Select(x =>
            {
                var taken = office.Take(new TaxInvoiceIn
                {
                    Number = x.InvoiceNumber, Date = TaxOffice.ParseDate(x.InvoiceDate), Type = x.InvoiceType, Pattern = x.InvoicePattern,
                    Subject = x.InvoiceSubject, ReferenceTaxId = x.ReferenceTaxSerialNumber, BuyerType = x.BuyerType,
                    BuyerNationalId = x.BuyerNationalCode, BuyerCode = x.BuyerEconomicCode, BuyerPostalCode = x.BuyerPostalCode,
                    Lines = (x.InvoiceItems ?? []).Select(i => new TaxLineIn(i.CommodityCode, i.CommodityCode, i.Amount, i.UnitPrice)).ToList()
                }, user);
                return new
                {
                    x.UniqueId, TaxSerialNumber = taken.ReferenceNumber == null ? null : taken.TaxId, TrackingId = taken.ReferenceNumber,
                    Description = taken.Refusal, CommodityCode = taken.RefusedCommodityCode
                };
            }).ToList();
            return Results.Json(new { Data = data, Message = "", Error = false });
        });
    }
}
