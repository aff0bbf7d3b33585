/*
 * Removes one cost row from a forecast through the repository, writes a log entry for the
 * forecast, and returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

internal sealed class DeleteForecastCostCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate
) : IRequestHandler<DeleteForecastCostCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(
        DeleteForecastCostCommand request,
        CancellationToken cancellationToken
    )
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        await unitOfWork.ForecastRepository.DeleteCostAsync(
            request.ForecastCode,
            request.CostCode
        );
        // The entry is recorded as an "Edit" of the forecast, with the forecast code as text
        // rather than the cost code.
        await unitOfWork.ForecastRepository.InsertLogAsync(
            _translate.GetValue("حذف هزینه کارت پیش بینی تولید"),
            "Edit",
            request.ForecastCode.ToString()
        );
        return new()
        {
            Data = true,
            Message = _translate.GetValue(
                "حذف هزینه کارت پیش بینی تولید با موفقیت انجام شد"
            ),
        };
    }
}
