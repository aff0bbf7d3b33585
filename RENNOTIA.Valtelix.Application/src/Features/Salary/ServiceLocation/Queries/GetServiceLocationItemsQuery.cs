/*
 * Defines the lookup request for service-location code/name items and the handler that stores the
 * unit-of-work context. The search text and selected code come from the inherited
 * ComboItemParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    /// <summary>
    /// Adds no members of its own, and the handler reads only Search and SelectedCode from the base
    /// type.
    /// </summary>
    public class GetServiceLocationItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {

    }

    internal sealed partial class GetServiceLocationItemsQueryHandler : IRequestHandler<GetServiceLocationItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        public GetServiceLocationItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
    }
}
