/*
 * Deletes a fiscal year by code, then logs the deletion with action "Del" and returns a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;

public class DeleteFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}
internal sealed class DeleteFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteFiscalYearCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    public async Task<BaseCommandResponse<bool>> Handle(DeleteFiscalYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Unlike create and update, no gap check follows, so removing a middle year is not caught
        // here.
        await unitOfWork.FiscalYearRepository.DeleteAsync(request.Code);
        // Runs only if DeleteAsync did not throw. The log records the requested code.
        await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("حذف سال مالی"), "Del", request.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("سال مالی با موفقیت حذف شد") };
    }
}
