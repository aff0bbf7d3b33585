/*
 * Removes one detail line by formula serial and detail code, logs it as an "Edit" of that formula,
 * and answers true with a translated message. The other lines and the header are left untouched.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class DeleteFormulaDetailCommandHandler : IRequestHandler<DeleteFormulaDetailCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public DeleteFormulaDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFormulaDetailCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Serial is passed before DetailCode, the reverse of the command's property order.
        await unitOfWork.FormulaRepository.DeleteDetailAsync(request.Serial, request.DetailCode);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("حذف جزییات فرمول"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("حذف جزییات فرمول با موفقیت انجام شد") };
    }
}
