/*
 * Removes one cost line from a forecast card, found by forecast code and cost code, and records
 * the change as an Edit log entry on that forecast. The response carries Data true and a
 * translated confirmation.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Identifies the cost line by the pair of forecast code and cost code. The cost code is the value
/// each ForecastCost is numbered with.
/// </summary>
public class DeleteForecastCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ForecastCode { get; set; }
    public long CostCode { get; set; }
}

internal sealed class DeleteForecastCostCommandHandler : IRequestHandler<DeleteForecastCostCommand,
    BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region Ctors

    public DeleteForecastCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<bool>> Handle(DeleteForecastCostCommand request,
                                                        CancellationToken cancellationToken)
    {
        #region get unit of work

        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion

        #region delete cost

        // The delete runs first and the log second, both through the same unit of work. The log
        // entry is keyed by the forecast code, not the cost code, and is tagged Edit because the
        // card itself remains.
        await unitOfWork.ForecastRepository.DeleteCostAsync(request.ForecastCode, request.CostCode);
        await unitOfWork.ForecastRepository.InsertLogAsync(_translate.GetValue("حذف هزینه کارت پیش بینی تولید"), "Edit",
                                                           request.ForecastCode.ToString());

        #endregion

        #region output

        // Data is true and the success message is returned once the delete and the log calls have
        // completed.
        return new BaseCommandResponse<bool>
               {
                   Data = true,
                   Message = _translate.GetValue("حذف هزینه کارت پیش بینی تولید با موفقیت انجام شد")
               };

        #endregion
    }

    #endregion
}
