/*
 * Removes a single direct cost, identified by both the formula serial and the cost code, logs it
 * as an "Edit" of that formula, and answers true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class DeleteFormulaCostCommandHandler : IRequestHandler<DeleteFormulaCostCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public DeleteFormulaCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFormulaCostCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Unlike DeleteAllCostAsync, which clears every cost of the formula, this targets only the
        // row that matches the cost code under that serial.
        await unitOfWork.FormulaRepository.DeleteCostAsync(request.Serial, request.CostCode);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("حذف هزینه مستقیم فرمول"), "Edit", request.Serial.ToString());
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("هزینه مستقیم فرمول با موفقیت حذف شد") };
    }
}
