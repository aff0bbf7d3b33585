/*
 * Defines the paged service-location list request, which adds nothing beyond the filter, sort and
 * page inputs inherited from FilterModel, and the handler that keeps the injected unit-of-work
 * context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    /// <summary>
    /// The body is empty because every input the handler passes on comes from FilterModel.
    /// </summary>
    public class GetAllServiceLocationQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ServiceLocationDto>>>
    {
    }

    internal sealed partial class GetAllServiceLocationQueryHandler : IRequestHandler<GetAllServiceLocationQuery, BaseCommandResponse<ResultSet<ServiceLocationDto>>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        /// <summary>
        /// Stores the context so that Handle can open a unit of work for each request.
        /// </summary>
        public GetAllServiceLocationQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
    }
}
