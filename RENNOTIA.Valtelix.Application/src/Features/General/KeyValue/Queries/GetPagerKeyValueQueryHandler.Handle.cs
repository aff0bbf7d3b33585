/*
 * Reads the pager number range from the PagerFromNumber and PagerToNumber entries in Public and
 * returns it as PagerKeyValueDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetPagerKeyValueQueryHandler : IRequestHandler<GetPagerKeyValueQuery, BaseCommandResponse<PagerKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetPagerKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<PagerKeyValueDto>> Handle(GetPagerKeyValueQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var fromNumber = await unitOfWork.KeyValueRepository.GetValueAsync("PagerFromNumber", "Public", "");
            var toNumber = await unitOfWork.KeyValueRepository.GetValueAsync("PagerToNumber", "Public", "");
            // An empty stored value becomes null without going through ToInt, and a non-empty
            // value is converted, so "100" gives 100. The two bounds are handled separately, and
            // nothing here checks that the from number is below the to number.
            return new BaseCommandResponse<PagerKeyValueDto>
            {
                Data = new PagerKeyValueDto
                {
                    FromNumber = fromNumber.IsEmpty() ? null : fromNumber.ToInt(),
                    ToNumber = toNumber.IsEmpty() ? null : toNumber.ToInt()
                }
            };
        }
    }
}
