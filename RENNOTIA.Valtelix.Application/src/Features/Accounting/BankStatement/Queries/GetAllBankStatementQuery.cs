/*
 * Defines a MediatR request for a paged list of bank statements and its handler. The handler
 * passes the request's Filter, Sort and PageNo straight to the bank statement repository of the
 * current unit of work. It wraps the returned ResultSet in a BaseCommandResponse without setting a
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries
{
    /// <summary>
    /// Paged, filtered bank statement listing; all filter fields come from FilterModel.
    /// </summary>
    public class GetAllBankStatementQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BankStatementDto>>>
    {

    }


    internal sealed class GetAllBankStatementQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllBankStatementQuery, BaseCommandResponse<ResultSet<BankStatementDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<BankStatementDto>>> Handle(GetAllBankStatementQuery request, CancellationToken cancellationToken)
        {
            // All paging, sorting and filtering happens inside the repository; the handler adds no
            // checks of its own.
            var result = await unitOfWorkContext.GetUnitOfWork().BankStatementRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<BankStatementDto>> { Data = result };
        }
    }
}
