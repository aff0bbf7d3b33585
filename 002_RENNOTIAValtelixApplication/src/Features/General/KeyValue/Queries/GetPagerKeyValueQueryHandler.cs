using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    /// <summary>
    /// Returns the pager number range; either bound may be null.
    /// </summary>
    internal sealed class GetPagerKeyValueQueryHandler : IRequestHandler<GetPagerKeyValueQuery, BaseCommandResponse<PagerKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _uowContext;
        public GetPagerKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _uowContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<PagerKeyValueDto>> Handle(GetPagerKeyValueQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _uowContext.GetUnitOfWork();

            string fromNumStr = await unitOfWork.KeyValueRepository.GetValueAsync("PagerFromNumber");
            string toNumStr = await unitOfWork.KeyValueRepository.GetValueAsync("PagerToNumber");

            return new BaseCommandResponse<PagerKeyValueDto>
            {
                Data = new PagerKeyValueDto()
                {
                    FromNumber = fromNumStr.IsEmpty() ? null : fromNumStr.ToInt(-1),
                    ToNumber = toNumStr.IsEmpty() ? null : toNumStr.ToInt(-1)
                }
            };
        }
    }
}
