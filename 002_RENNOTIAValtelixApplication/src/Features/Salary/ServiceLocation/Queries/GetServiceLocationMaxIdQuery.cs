using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetServiceLocationMaxIdQuery : IRequest<BaseCommandResponse<int>>
    {

    }

    internal sealed class GetServiceLocationMaxIdQueryHandler : IRequestHandler<GetServiceLocationMaxIdQuery, BaseCommandResponse<int>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        public GetServiceLocationMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<int>> Handle(GetServiceLocationMaxIdQuery request, CancellationToken cancellationToken)
        {
            var res = await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.GetMaxIdAsync();

            return new BaseCommandResponse<int>
            {
                Data = res
            };
        }
        #endregion
    }
}
