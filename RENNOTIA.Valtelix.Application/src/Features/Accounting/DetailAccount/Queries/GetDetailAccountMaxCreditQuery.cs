/*
 * Carries a document number, document date and fiscal year, and asks for the detail-account credit
 * rows that match them.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetDetailAccountMaxCreditQuery : IRequest<BaseCommandResponse<IEnumerable<DetailAccountCreditDto>>>
{
    public long DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    public short FiscalYear { get; set; }
}
