/*
 * Defines the request for a single service location by integer code, and the handler that keeps
 * the injected unit-of-work context for its Handle method.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetServiceLocationQuery : IRequest<BaseCommandResponse<ServiceLocationDto>>
    {
        /// <summary>
        /// The code is non-nullable, so an omitted code arrives as zero and is still looked up.
        /// </summary>
        public int Code { get; set; }
    }

    internal sealed partial class GetServiceLocationQueryHandler : IRequestHandler<GetServiceLocationQuery, BaseCommandResponse<ServiceLocationDto>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        public GetServiceLocationQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
    }
}
