/*
 * Input for saving a treasury document: date, optional summary, issuing module, optional number
 * and type, and a list of item commands. Each item gives an operation type, amount, optional
 * currency and rate, tracking data, commission and cash flow, From and To parties, and optional
 * ChequeIn and ChequeOut blocks. Parties extend AccountParamDto with a code, name and
 * AssignorType. Cheque commands share TrsChequeCommandDto: the in form adds bank name, phone and a
 * bounced flag, and the out form adds a cheque book code.
 */
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Document
{
    public class TreasuryDocumentParamDto
    {
        public DateTime Date { get; set; }
        public string? Summary { get; set; }
        /// <summary>
        /// Items is null until set, so a param built without it cannot be enumerated.
        /// </summary>
        public IEnumerable<TreasuryDocumentItemCommandDto> Items { get; set; } = null!;
        public SystemModule IssuerSystem { get; set; }

        public long? Number { get; set; }
        public short? Type { get; set; }
    }


    public class TreasuryDocumentItemCommandDto
    {
        public TrsOperationType TrsOperationType { get; set; }
        public long? CurrencyTypeCode { get; set; }
        public decimal? CurrencyRate { get; set; }
        public string? TrackingCode { get; set; }
        public string? TrackingDate { get; set; }
        public decimal Amount { get; set; }
        public decimal? Commission { get; set; }
        public string? Summary { get; set; }

        public AssignorCommandDto? From { get; set; }
        public AssignorCommandDto? To { get; set; }

        public ChequeInCommandDto? ChequeIn { get; set; }
        public ChequeOutCommandDto? ChequeOut { get; set; }

        public long? BaseCode { get; set; }
        public long? Code { get; set; }
        public short? CashFlowCode { get; set; }
    }

    public class AssignorCommandDto : Accounting.Account.Params.AccountParamDto
    {
        public long Code { get; set; }
        public string Name { get; set; } = null!;
        public AssignorType Type { get; set; }
    }

    public class TrsChequeCommandDto
    {
        /// <summary>
        /// Written as Application.Enums.Treasury.ChequeType so that the Application enum is used,
        /// not a same-named type that the Domain.Enums.Treasury using could bring into scope.
        /// </summary>
        public Application.Enums.Treasury.ChequeType Type { get; set; }
        public string? Number { get; set; }
        public string? SayadId { get; set; }
        public DateTime? Date { get; set; }
        public long? Code { get; set; }
        public long? CorrespondentCode { get; set; }
        public string? Summary { get; set; }
    }

    public class ChequeInCommandDto : TrsChequeCommandDto
    {
        public string? BankName { get; set; }
        public string? PhoneNo { get; set; }
        public bool IsBounced { get; set; }
    }

    public class ChequeOutCommandDto : TrsChequeCommandDto
    {
        public long ChequeBookCode { get; set; }
    }

    public sealed class TreasuryDocumentActionDto
    {
        public decimal Amount { get; set; }
    }
}
