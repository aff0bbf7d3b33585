/*
 * Pages unpaid factors, optionally for one customer. The handler copies Filter, Sort and PageNo
 * into a new FilterModel, calls OrderingRepository.GetAllUnpainFactors with it and CustomerCode,
 * and returns the ResultSet as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAllUnpainFactorsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<UnPaidFactorDto>>>
    {
        public long? CustomerCode { get; set; }
    }

    internal sealed class GetAllUnpainFactorsHandler : IRequestHandler<GetAllUnpainFactorsQuery,
        BaseCommandResponse<ResultSet<UnPaidFactorDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllUnpainFactorsHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<UnPaidFactorDto>>> Handle(
            GetAllUnpainFactorsQuery request, CancellationToken cancellationToken)
        {
            // CustomerCode is passed as given, including null when the caller sets none, so the
            // repository decides what null means. The call is awaited even though the method name
            // has no Async suffix.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.
                GetAllUnpainFactors(new FilterModel { Filter = request.Filter, Sort = request.Sort, PageNo =request.PageNo  },request.CustomerCode);

            return new BaseCommandResponse<ResultSet<UnPaidFactorDto>>
            {
                Data = result
            };
        }
    }
}
