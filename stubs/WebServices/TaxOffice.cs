// Stand-in, not the program's own code: the tax office's side (the taxpayers' system) that the program's tax
// clients reach, through the relay (TaxRelay.cs), the console client (TaxDirectOffice.cs) or a provider
// (TaxKeysan.cs, TaxTaxa.cs). The office can't be reached here, so this one store keeps every invoice those
// services are sent, in memory, and answers from it:
// - an invoice is taken when it has a number, an issue date and items, each item with a goods or service id,
//   a quantity and a price; else it is refused with the reason, and gets no reference number;
// - a taken invoice gets its own reference number and tax id (the taxpayer's memory id, the issue day and
//   the office's serial, in hex), and the office checks it at once: its pattern is set; a type 1 invoice
//   names its buyer (national id or economic code); a correction, cancellation or return names the tax id it
//   refers to; its number is not already registered for that taxpayer. Found nothing: registered (SUCCESS,
//   with a confirmation id); else FAILED, with each error;
// - an inquiry answers the state of what was sent; an unknown reference is answered FAILED, with an error;
// - an economic code is answered from the taxpayers (buyers and sellers) named in the invoices sent.
using System.Globalization;

namespace Stubs.WebServices;

/// <summary>An invoice as the office reads it, whichever service brought it.</summary>
internal sealed class TaxInvoiceIn
{
    public string? Number { get; set; }
    public DateTime? Date { get; set; }
    public int Type { get; set; }
    public int Pattern { get; set; }
    public int Subject { get; set; }
    public string? ReferenceTaxId { get; set; }
    public string? SellerCode { get; set; }
    public int? BuyerType { get; set; }
    public string? BuyerNationalId { get; set; }
    public string? BuyerCode { get; set; }
    public string? BuyerPostalCode { get; set; }
    public List<TaxLineIn> Lines { get; set; } = [];
}

internal sealed record TaxLineIn(string? CommodityCode, string? Name, decimal Quantity, decimal Fee);

internal sealed record TaxError(string Code, string Message);

/// <summary>What the office keeps of an invoice it was sent.</summary>
internal sealed class TaxInvoice
{
    public required TaxInvoiceIn Invoice { get; init; }
    public required string Taxpayer { get; init; }
    public string? ReferenceNumber { get; init; }
    public string? TaxId { get; init; }
    public long Serial { get; init; }
    public string? ConfirmationId { get; init; }
    /// <summary>The reason it was refused, with no reference number given.</summary>
    public string? Refusal { get; init; }
    /// <summary>The item that made it refused, if one did.</summary>
    public string? RefusedCommodityCode { get; init; }
    public List<TaxError> Errors { get; init; } = [];
    public bool Registered => Refusal == null && Errors.Count == 0;
    public string State => Registered ? "SUCCESS" : "FAILED";
}

/// <summary>The inquiry answer that the relay and the console give (InquiryResultDto).</summary>
internal sealed class InquiryAnswer
{
    public string? ReferenceNumber { get; set; }
    public string? Status { get; set; }
    public InquiryAnswerDetail? Result { get; set; }
}

internal sealed class InquiryAnswerDetail
{
    public string? confirmationReferenceId { get; set; }
    public List<InquiryAnswerError> error { get; set; } = [];
    public List<InquiryAnswerError> warning { get; set; } = [];
    public bool success { get; set; }
}

internal sealed class InquiryAnswerError
{
    public string? code { get; set; }
    public string? msg { get; set; }
    public string? message { get; set; }
    public string? errorType { get; set; }
}

/// <summary>The send answer that the relay and the console give (SendInvoiceResultDto).</summary>
internal sealed class SendAnswer
{
    public string? ReferenceNumber { get; set; }
    public long FactorSerial { get; set; }
    public int FactorType { get; set; }
    public string? Description { get; set; }
    public string? Title { get; set; }
    public string? CommodityCode { get; set; }
    public string? TaxId { get; set; }
}

/// <summary>The one store of the tax services, made once a stand-in.</summary>
internal sealed class TaxOffice
{
    private readonly object _gate = new();
    private readonly List<TaxInvoice> _invoices = [];
    private readonly Dictionary<string, string> _tokens = [];
    private readonly Dictionary<string, (string Taxpayer, long Serial)> _issuedTaxIds = [];
    private long _serial;

    /// <summary>A tax id of the taxpayer for an invoice of that day, with the office's next serial.</summary>
    public (string TaxId, long Serial) NewTaxId(string taxpayer, DateTime date)
    {
        var serial = Interlocked.Increment(ref _serial);
        var day = (long)(date.Date - DateTime.UnixEpoch).TotalDays;
        var taxId = taxpayer.ToUpperInvariant() + day.ToString("X5") + serial.ToString("X10");
        lock (_gate) _issuedTaxIds[taxId] = (taxpayer, serial);
        return (taxId, serial);
    }

    /// <summary>
    /// Takes an invoice of the taxpayer: refused when it lacks what the office needs, else given a reference
    /// number and a tax id (the one given, which a provider asked the office for before, or a new one) and
    /// checked.
    /// </summary>
    public TaxInvoice Take(TaxInvoiceIn invoice, string taxpayer, string? taxId = null)
    {
        lock (_gate)
        {
            var serial = taxId != null && _issuedTaxIds.TryGetValue(taxId, out var issued) ? issued.Serial : 0;
            var (refusal, commodityCode) = Refusal(invoice);
            TaxInvoice taken;
            if (refusal != null)
            {
                taken = new TaxInvoice { Invoice = invoice, Taxpayer = taxpayer, TaxId = taxId, Serial = serial, Refusal = refusal, RefusedCommodityCode = commodityCode };
            }
            else
            {
                if (taxId == null) (taxId, serial) = NewTaxId(taxpayer, invoice.Date!.Value);
                var errors = Check(invoice, taxpayer);
                taken = new TaxInvoice
                {
                    Invoice = invoice, Taxpayer = taxpayer, TaxId = taxId, Serial = serial, Errors = errors,
                    ReferenceNumber = Guid.NewGuid().ToString(),
                    ConfirmationId = errors.Count == 0 ? Guid.NewGuid().ToString("N") : null
                };
            }

            _invoices.Add(taken);
            return taken;
        }
    }

    private static (string? Reason, string? CommodityCode) Refusal(TaxInvoiceIn invoice)
    {
        if (string.IsNullOrWhiteSpace(invoice.Number)) return ("the invoice has no number", null);
        if (invoice.Date == null) return ($"invoice {invoice.Number} has no issue date", null);
        if (invoice.Lines.Count == 0) return ($"invoice {invoice.Number} has no items", null);
        foreach (var line in invoice.Lines)
        {
            var item = string.IsNullOrWhiteSpace(line.Name) ? "an item" : "item " + line.Name;
            if (string.IsNullOrWhiteSpace(line.CommodityCode))
                return ($"{item} of invoice {invoice.Number} has no goods or service id", null);
            if (line.Quantity <= 0 || line.Fee <= 0)
                return ($"{item} of invoice {invoice.Number} has no quantity or price", line.CommodityCode);
        }

        return (null, null);
    }

    /// <summary>What the office finds wrong in an invoice it took (under the lock).</summary>
    private List<TaxError> Check(TaxInvoiceIn invoice, string taxpayer)
    {
        var errors = new List<TaxError>();
        if (invoice.Pattern <= 0)
            errors.Add(new("inp", $"invoice {invoice.Number} has no pattern"));
        if (invoice.Type == 1 && string.IsNullOrWhiteSpace(invoice.BuyerNationalId) && string.IsNullOrWhiteSpace(invoice.BuyerCode))
            errors.Add(new("bid", $"invoice {invoice.Number} is of type 1 and names no buyer's national id or economic code"));
        if (invoice.Subject > 1 && string.IsNullOrWhiteSpace(invoice.ReferenceTaxId))
            errors.Add(new("irtaxid", $"invoice {invoice.Number} corrects, cancels or returns another one and names no tax id it refers to"));
        if (_invoices.Any(x => x.Registered && x.Taxpayer == taxpayer && x.Invoice.Number == invoice.Number))
            errors.Add(new("inno", $"invoice number {invoice.Number} is already registered for this taxpayer"));
        return errors;
    }

    public TaxInvoice? FindByReference(string? referenceNumber)
    {
        lock (_gate) return _invoices.LastOrDefault(x => x.ReferenceNumber != null && x.ReferenceNumber == referenceNumber);
    }

    public TaxInvoice? FindByTaxId(string? taxId)
    {
        lock (_gate) return _invoices.LastOrDefault(x => x.TaxId != null && x.TaxId == taxId);
    }

    /// <summary>The taxpayer a tax id was given to, when it is not yet an invoice's; else null.</summary>
    public string? FreeTaxIdOf(string? taxId)
    {
        lock (_gate)
            return taxId != null && _issuedTaxIds.TryGetValue(taxId, out var issued) && _invoices.All(x => x.TaxId != taxId) ? issued.Taxpayer : null;
    }

    public int CountOf(string taxpayer)
    {
        lock (_gate) return _invoices.Count(x => x.Taxpayer == taxpayer);
    }

    /// <summary>The newest invoice that names the economic code, as buyer or seller.</summary>
    public (TaxInvoice Invoice, bool IsBuyer)? Taxpayer(string economicCode)
    {
        lock (_gate)
        {
            for (var i = _invoices.Count - 1; i >= 0; i--)
            {
                if (_invoices[i].Invoice.BuyerCode == economicCode) return (_invoices[i], true);
                if (_invoices[i].Invoice.SellerCode == economicCode) return (_invoices[i], false);
            }

            return null;
        }
    }

    /// <summary>A sign-in's token of a service (keysan, taxa), kept with the user it was issued to.</summary>
    public string IssueToken(string service, string user)
    {
        var token = Guid.NewGuid().ToString("N");
        lock (_gate) _tokens[service + ":" + token] = user;
        return token;
    }

    /// <summary>The user of a bearer token the service issued, else null.</summary>
    public string? UserOf(string service, HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
        lock (_gate) return _tokens.GetValueOrDefault(service + ":" + header["Bearer ".Length..].Trim());
    }

    /// <summary>The answer to an inquiry of a reference number.</summary>
    public InquiryAnswer Inquiry(string? referenceNumber)
    {
        var invoice = FindByReference(referenceNumber);
        if (invoice == null)
            return new InquiryAnswer
            {
                ReferenceNumber = referenceNumber, Status = "FAILED",
                Result = new InquiryAnswerDetail { error = [Error("referenceNumber", $"no invoice was sent with reference number {referenceNumber}")] }
            };
        return new InquiryAnswer
        {
            ReferenceNumber = referenceNumber, Status = invoice.State,
            Result = new InquiryAnswerDetail
            {
                confirmationReferenceId = invoice.ConfirmationId, success = invoice.Registered,
                error = invoice.Errors.Select(x => Error(x.Code, x.Message)).ToList()
            }
        };
    }

    private static InquiryAnswerError Error(string code, string message) => new() { code = code, msg = message, message = message, errorType = "ERROR" };

    /// <summary>The answer to a send of one invoice (the invoice's number is the caller's FactorSerial).</summary>
    public static SendAnswer Answer(TaxInvoice invoice, int factorType) => new()
    {
        ReferenceNumber = invoice.ReferenceNumber, TaxId = invoice.ReferenceNumber == null ? null : invoice.TaxId,
        FactorSerial = long.TryParse(invoice.Invoice.Number, out var number) ? number : 0, FactorType = factorType,
        Description = invoice.Refusal, CommodityCode = invoice.RefusedCommodityCode
    };

    /// <summary>An issue time sent as seconds since 1970, as the program's headers carry it.</summary>
    public static DateTime? FromUnixSeconds(long seconds) => seconds > 0 ? DateTime.UnixEpoch.AddSeconds(seconds) : null;

    /// <summary>A date sent as text (invariant or the program's culture), else null.</summary>
    public static DateTime? ParseDate(string? text) =>
        DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date)
        || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date : null;

    public static decimal ParseNumber(string? text) =>
        decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
        || decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : 0;
}

/// <summary>The program's tax header (TaxHeader) as the relay and the console send it: the fields the office reads.</summary>
internal sealed class TaxHeaderIn
{
    public string? tins { get; set; }
    public string? tinb { get; set; }
    public int tob { get; set; }
    public string? bid { get; set; }
    public string? bpc { get; set; }
    public long indatim { get; set; }
    public int inty { get; set; }
    public string? inno { get; set; }
    public string? irtaxid { get; set; }
    public int inp { get; set; }
    public int ins { get; set; }
    public List<TaxDetailIn>? Details { get; set; }

    public TaxInvoiceIn ToInvoice() => new()
    {
        Number = inno, Date = TaxOffice.FromUnixSeconds(indatim), Type = inty, Pattern = inp, Subject = ins, ReferenceTaxId = irtaxid,
        SellerCode = tins, BuyerType = tob, BuyerNationalId = bid, BuyerCode = tinb, BuyerPostalCode = bpc,
        Lines = (Details ?? []).Select(x => new TaxLineIn(x.sstid, x.sstt, x.am, x.fee)).ToList()
    };
}

internal sealed class TaxDetailIn
{
    public string? sstid { get; set; }
    public string? sstt { get; set; }
    public decimal am { get; set; }
    public decimal fee { get; set; }
}
