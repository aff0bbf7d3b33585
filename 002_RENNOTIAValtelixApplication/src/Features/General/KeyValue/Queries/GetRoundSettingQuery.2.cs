using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public sealed class GetRoundSettingQuery : IRequest<BaseCommandResponse<RoundSettingDto>>
    {
    }

    internal sealed class GetRoundSettingQueryHandler : IRequestHandler<GetRoundSettingQuery, BaseCommandResponse<RoundSettingDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetRoundSettingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<RoundSettingDto>> Handle(GetRoundSettingQuery request, CancellationToken cancellationToken)
        {
            var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var allowRoundingLimit = await _unitOfWork.KeyValueRepository.GetValueAsync("AllowRoundingLimit", "Public", "");

            var roundingValue = await _unitOfWork.KeyValueRepository.GetValueAsync("RoundingLimit", "Public", "");

            return new BaseCommandResponse<RoundSettingDto>()
            {
                Data = new RoundSettingDto()
                {
                    AllowRound = allowRoundingLimit.ToBool(),
                    RoundAmountBase = allowRoundingLimit.ToBool() ? roundingValue.ToDecimal() : 0m,
                }
            };
        }
    }
}
