/*
 * Supplies code and name pairs of wage ruling types for a selection list. The query takes Search
 * and SelectedCode from ComboParamModel. The handler hands both to GetWageRulingTypeAsync and
 * wraps the returned result set in a response without further change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries
{
    public class GetWageRulingTypeItemsQuery : ComboParamModel, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }
    internal sealed class GetWageRulingTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetWageRulingTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetWageRulingTypeItemsQuery request, CancellationToken cancellationToken)
        {
            ResultSet<CodeNameModel> resultSet = await unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetWageRulingTypeAsync(request.Search, request.SelectedCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = resultSet };
        }
    }
}
