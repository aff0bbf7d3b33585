/*
 * Reads the rounding switch and rounding limit from the key-value store and returns them together,
 * zeroing the limit whenever rounding is switched off.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetRoundSettingQueryHandler : IRequestHandler<GetRoundSettingQuery, BaseCommandResponse<RoundSettingDto>>
    {

        public async Task<BaseCommandResponse<RoundSettingDto>> Handle(GetRoundSettingQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            string isAllowRound = await unitOfWork.KeyValueRepository.GetValueAsync("AllowRoundingLimit");
            string roundAmount = await unitOfWork.KeyValueRepository.GetValueAsync("RoundingLimit");

            bool allowRound = isAllowRound.ToBool(false);
            // The limit is converted only when rounding is allowed; otherwise RoundAmountBase is 0
            // whatever is stored. For example, a switch that converts to false with a stored limit
            // of "500" still gives 0.
            decimal roundAmountResult = allowRound ? roundAmount.ToDecimal(0) : 0;

            return new BaseCommandResponse<RoundSettingDto>
            {
                Data = new RoundSettingDto()
                {
                    AllowRound = allowRound,
                    RoundAmountBase = roundAmountResult,
                }
            };
        }
    }
}
