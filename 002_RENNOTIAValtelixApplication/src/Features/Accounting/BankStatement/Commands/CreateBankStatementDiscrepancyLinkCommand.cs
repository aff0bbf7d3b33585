using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class CreateBankStatementDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// The two code lists are separate collections, so no pairing by position is implied between
    /// them.
    /// </summary>
    public IEnumerable<long> ArticleCodes { get; set; }
    public IEnumerable<long> BankStatementItemCodes { get; set; }
    /// <summary>
    /// Passed as given to the handler, which decides how links are recorded for each value.
    /// </summary>
    public bool IsTwoWay { get; set; }

    public long BankStatementCode { get; set; }
}
