// Stand-in, not the program's own code: the Taxa tax provider that 001's TaxaService calls at the address the
// request (TaxApi) gives, for SendTaxPayersCommand and InquiryTaxPayersCommand with SendType Taxa:
//   api/authenticate                                   { username, password } -> { id_token }; both are needed,
//                                                      else no id_token
//   api/third_party/tax_id?uniqueId=&invoiceDateTime=  -> { taxId, serialNumber, dateTime }: a tax id of the
//                                                      memory id (uniqueId) for that day; none without them
//   api/third_party/send_invoice                       taxainvoicedto (id: that tax id) -> the invoice as kept
//   api/third_party/invoice?taxId=                     -> the invoice as kept
// The last three need "Authorization: Bearer <id_token>", else they answer 401 with a Message. The invoice as
// kept is { id (its tax id), invoiceSerial, status, errors, warnings }: status 1 when the send was taken (the
// office checks it then), 6 registered, 5 failed or refused, with errors. An invoice without a tax id the
// provider gave, or lacking what the office needs (TaxOffice.cs), is refused at the send; a tax id never sent
// is answered failed, with an error.
namespace Stubs.WebServices;

internal static class TaxTaxa
{
    private sealed class TokenRequest
    {
        public string? username { get; set; }
        public string? password { get; set; }
    }

    private sealed class TaxaInvoice
    {
        public string? id { get; set; }
        public int invoiceSubject { get; set; }
        public int invoiceType { get; set; }
        public int invoicePattern { get; set; }
        public string? invoiceDateTime { get; set; }
        public string? innerSerial { get; set; }
        public string? referenceTaxId { get; set; }
        public TaxaBuyer? buyer { get; set; }
        public List<TaxaStuff>? stuffList { get; set; }
    }

    private sealed class TaxaBuyer
    {
        public int? taxPayerType { get; set; }
        public string? nationalCode { get; set; }
        public string? economicCode { get; set; }
        public string? postalCode { get; set; }
    }

    private sealed class TaxaStuff
    {
        public string? govId { get; set; }
        public string? stuffDescription { get; set; }
        public string? quantity { get; set; }
        public decimal fee { get; set; }
    }

    public static void Map(WebApplication app, TaxOffice office)
    {
        app.MapPost("/api/authenticate", (TokenRequest request) =>
            string.IsNullOrWhiteSpace(request.username) || string.IsNullOrWhiteSpace(request.password)
                ? Results.Json(new { id_token = (string?)null, message = "the user name and password are required" })
                : Results.Json(new { id_token = office.IssueToken("taxa", request.username) }));

        app.MapPost("/api/third_party/tax_id", (HttpRequest http, string? uniqueId, string? invoiceDateTime) =>
        {
            if (office.UserOf("taxa", http) == null) return NoToken();
            var date = TaxOffice.ParseDate(invoiceDateTime);
            if (string.IsNullOrWhiteSpace(uniqueId) || date == null)
                return Results.Json(new { taxId = (string?)null, serialNumber = 0L, dateTime = invoiceDateTime });
            var (taxId, serial) = office.NewTaxId(uniqueId, date.Value);
            return Results.Json(new { taxId, serialNumber = serial, dateTime = invoiceDateTime });
        });

        app.MapPost("/api/third_party/send_invoice", (HttpRequest http, TaxaInvoice invoice) =>
        {
            if (office.UserOf("taxa", http) == null) return NoToken();
            if (office.FreeTaxIdOf(invoice.id) is not { } taxpayer)
                return Kept(invoice.id, 0, 5, $"invoice {invoice.innerSerial} has no tax id that this provider gave, or its tax id is already used");

            var taken = office.Take(new TaxInvoiceIn
            {
                Number = invoice.innerSerial, Date = TaxOffice.ParseDate(invoice.invoiceDateTime), Type = invoice.invoiceType,
                Pattern = invoice.invoicePattern, Subject = invoice.invoiceSubject, ReferenceTaxId = invoice.referenceTaxId,
                BuyerType = invoice.buyer?.taxPayerType, BuyerNationalId = invoice.buyer?.nationalCode, BuyerCode = invoice.buyer?.economicCode,
                BuyerPostalCode = invoice.buyer?.postalCode,
                Lines = (invoice.stuffList ?? []).Select(x => new TaxLineIn(x.govId, x.stuffDescription ?? x.govId, TaxOffice.ParseNumber(x.quantity), x.fee)).ToList()
            }, taxpayer, invoice.id);
            return taken.Refusal != null ? Kept(taken.TaxId, taken.Serial, 5, taken.Refusal) : Kept(taken.TaxId, taken.Serial, 1, null);
        });

        app.MapPost("/api/third_party/invoice", (HttpRequest http, string? taxId) =>
        {
            if (office.UserOf("taxa", http) == null) return NoToken();
            var invoice = office.FindByTaxId(taxId);
            if (invoice == null) return Kept(taxId, 0, 5, $"no invoice was sent with tax id {taxId}");
            return invoice.Refusal != null ? Kept(invoice.TaxId, invoice.Serial, 5, invoice.Refusal)
                : invoice.Registered ? Kept(invoice.TaxId, invoice.Serial, 6, null)
                : Kept(invoice.TaxId, invoice.Serial, 5, string.Join("; ", invoice.Errors.Select(x => x.Message)));
        });
    }

    private static IResult Kept(string? taxId, long serial, int status, string? errors) =>
        Results.Json(new { id = taxId, invoiceSerial = serial, status, errors, warnings = (string?)null });

    private static IResult NoToken() => Results.Json(new { Message = "the token is missing or was not issued by the sign-in" }, statusCode: StatusCodes.Status401Unauthorized);
}
