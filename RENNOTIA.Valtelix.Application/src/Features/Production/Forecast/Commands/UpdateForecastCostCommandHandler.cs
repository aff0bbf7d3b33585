/*
 * Handles UpdateForecastCostCommand by updating one cost line of a forecast card. It passes the
 * forecast code, cost code, cost type code, amount and summary to the forecast repository. It then
 * logs an "Edit" entry keyed by the forecast code and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

internal sealed class UpdateForecastCostCommandHandler : IRequestHandler<UpdateForecastCostCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateForecastCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    
    public async Task<BaseCommandResponse<bool>> Handle(UpdateForecastCostCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.ForecastRepository.UpdateCostAsync(request.ForecastCode, request.CostCode, request.CostTypeCode,
            request.Amount,request.Summary);

        // Keyed by ForecastCode rather than CostCode, so edits to different cost lines of one
        // forecast share one log key.
        await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("ویرایش هزینه کارت پیش بینی تولید"), "Edit",
            request.ForecastCode.ToString());

        return new BaseCommandResponse<bool> {Data = true, Message = _translate.GetValue("هزینه کارت پیش بینی تولید با موفقیت ویرایش شد")};
    }
}
