/*
 * Defines a parameterless request for the highest service-location code, and the handler that
 * keeps the injected unit-of-work context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetServiceLocationMaxCodeQuery : IRequest<BaseCommandResponse<int>>
    {

    }

    internal sealed partial class GetServiceLocationMaxCodeQueryHandler : IRequestHandler<GetServiceLocationMaxCodeQuery, BaseCommandResponse<int>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        /// <summary>
        /// The constructor only stores the context, and no unit of work is opened until Handle
        /// runs.
        /// </summary>
        public GetServiceLocationMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion
    }
}
