using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetServiceLocationMaxCodeQuery : IRequest<BaseCommandResponse<int>>
    {

    }

    internal sealed class GetServiceLocationMaxCodeQueryHandler : IRequestHandler<GetServiceLocationMaxCodeQuery, BaseCommandResponse<int>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        public GetServiceLocationMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<int>> Handle(GetServiceLocationMaxCodeQuery request, CancellationToken cancellationToken)
        {
            var res = await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<int>
            {
                Data = res
            };
        }
        #endregion
    }
}
