using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    /// <summary>
    /// Returns code and name pairs for a pick-list, matched by search text.
    /// </summary>
    internal sealed class GetWorkshopItemsQueryHandler : IRequestHandler<GetWorkshopItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetWorkshopItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetWorkshopItemsQuery request, CancellationToken cancellationToken)
        {
            // SelectedCode is passed along with Search so the repository can take the current
            // selection into account.
            ResultSet<CodeNameModel> entity = await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.GetItemsAsync(request.Search, request.SelectedCode);

            return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = entity };
        }
    }
}
