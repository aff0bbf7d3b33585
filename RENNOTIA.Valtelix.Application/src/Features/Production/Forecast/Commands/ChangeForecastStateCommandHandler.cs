/*
 * Handles the state change in one pass. It updates the certained flag for all listed codes through
 * the forecast repository, then writes one edit log entry that names every code. It returns true
 * with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

internal sealed class ChangeForecastStateCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate
) : IRequestHandler<ChangeForecastStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(
        ChangeForecastStateCommand request,
        CancellationToken cancellationToken
    )
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.ForecastRepository.UpdateCertainedStateAsync(
            request.IsCertained,
            request.Codes
        );
        // The log text is the translated phrase for the chosen direction followed directly by the
        // codes joined with commas, so codes 5 and 7 add "5,7" after the phrase. The log's third
        // argument is empty here.
        await unitOfWork.ForecastRepository.InsertLogAsync(
            (
                request.IsCertained
                    ? _translate.GetValue("تغییر وضعیت به قطعی")
                    : _translate.GetValue("برگشت از قطعی")
            ) + request.Codes.Join(","),
            "Edit",
            ""
        );
        return new()
        {
            Data = true,
            Message = _translate.GetValue("تغییر وضعیت کارت پیش بینی تولید با موفقیت انجام شد"),
        };
    }
}
