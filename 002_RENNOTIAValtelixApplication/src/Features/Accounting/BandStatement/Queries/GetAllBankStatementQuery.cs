using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BandStatement.Queries
{
    /// <summary>
    /// Paged, filtered bank statement listing; all filter fields come from FilterModel.
    /// </summary>
    public class GetAllBankStatementQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BankStatementDto>>>
    {

    }
}
