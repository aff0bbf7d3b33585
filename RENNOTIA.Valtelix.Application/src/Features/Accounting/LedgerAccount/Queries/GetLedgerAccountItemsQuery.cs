/*
 * Serves code and name pairs for a ledger account picker. The query takes Search and SelectedCode
 * from ComboItemParamDto, and the handler forwards both unchanged to GetItemsAsync and wraps the
 * result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries
{
    /// <summary>
    /// Has no members of its own; every input comes from the ComboItemParamDto base.
    /// </summary>
    public class GetLedgerAccountItemsQuery :
        ComboItemParamDto,
        IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {

    }

    internal sealed class GetLedgerAccountItemsQueryHandler
        : IRequestHandler<GetLedgerAccountItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private IUnitOfWorkContext unitOfWorkContext;

        public GetLedgerAccountItemsQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        /// <summary>
        /// GetUnitOfWork is called on each Handle call rather than kept in a field.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>>
            Handle(GetLedgerAccountItemsQuery request, CancellationToken cancellationToken)
        {
            var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.GetItemsAsync(
                request.Search, 
                request.SelectedCode);

            // Only Data is set; the response carries no message.
            return new BaseCommandResponse<ResultSet<CodeNameModel>>()
            {
                Data = result
            };
        }
    }
}
