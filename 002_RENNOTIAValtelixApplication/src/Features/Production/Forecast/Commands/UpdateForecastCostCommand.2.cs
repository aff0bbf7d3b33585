using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Request to change one cost line of a production forecast card; the handler returns true once the
/// update and its log entry have both been written.
/// </summary>
public class UpdateForecastCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ForecastCode { get; set; }
    public long CostCode { get; set; }
    public long CostTypeCode { get; set; }
    public decimal Amount { get; set; }
    public string? Summary { get; set; }
}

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

        // The cost is updated before the log is written, so a failed update leaves no edit entry
        // behind; the log is keyed by the forecast code, not the cost code.
        await unitOfWork.ForecastRepository.UpdateCostAsync(request.ForecastCode, request.CostCode, request.CostTypeCode, request.Amount, request.Summary);
        await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("ویرایش هزینه کارت پیش بینی تولید"), "Edit", request.ForecastCode.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("هزینه کارت پیش بینی تولید با موفقیت ویرایش شد") };
    }
}
