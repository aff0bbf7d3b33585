/*
 * Deletes a formula in three steps, each keyed by the serial: direct costs first, then detail
 * lines, then the header. It records a "Del" log entry before answering true.
 * DeleteAllFormulaByProductCommandHandler reaches this code once for each formula.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class DeleteFormulaCommandHandler : IRequestHandler<DeleteFormulaCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public DeleteFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFormulaCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The child rows go first, so no cost or detail is left holding a serial whose header is
        // already gone.
        await unitOfWork.FormulaRepository.DeleteAllCostAsync(request.Serial);
        await unitOfWork.FormulaRepository.DeleteAllDetailAsync(request.Serial);
        await unitOfWork.FormulaRepository.DeleteAsync(request.Serial);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("حذف فرمول"), "Del", request.Serial.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("حذف فرمول با موفقیت انجام شد") };
    }
}
