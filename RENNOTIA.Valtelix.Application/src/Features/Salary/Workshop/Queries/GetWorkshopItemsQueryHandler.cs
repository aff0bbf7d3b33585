/*
 * MediatR handler for GetWorkshopItemsQuery, answering with a ResultSet of CodeNameModel. It keeps
 * only the unit-of-work context it is given.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    internal sealed partial class GetWorkshopItemsQueryHandler : IRequestHandler<GetWorkshopItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetWorkshopItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
    }
}
