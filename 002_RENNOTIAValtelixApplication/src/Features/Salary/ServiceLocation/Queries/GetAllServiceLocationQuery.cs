using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries
{
    public class GetAllServiceLocationQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ServiceLocationDto>>>
    {
    }

    internal sealed class GetAllServiceLocationQueryHandler : IRequestHandler<GetAllServiceLocationQuery, BaseCommandResponse<ResultSet<ServiceLocationDto>>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;

        public GetAllServiceLocationQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<ResultSet<ServiceLocationDto>>> Handle(GetAllServiceLocationQuery request, CancellationToken cancellationToken)
        {
            var res = await unitOfWorkContext.GetUnitOfWork().ServiceLocationRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ServiceLocationDto>>
            {
                Data = res
            };
        }
        #endregion
    }
}
