/*
 * Defines a parameterless request for the highest service-location id, mirroring the max-code
 * request, and the handler that stores its injected unit-of-work context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetServiceLocationMaxIdQuery : IRequest<BaseCommandResponse<int>>
    {

    }

    internal sealed partial class GetServiceLocationMaxIdQueryHandler : IRequestHandler<GetServiceLocationMaxIdQuery, BaseCommandResponse<int>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        /// <summary>
        /// The constructor only stores the context, and no unit of work is opened until Handle
        /// runs.
        /// </summary>
        public GetServiceLocationMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
    }
}
