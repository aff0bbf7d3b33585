/*
 * Updates the done state of one auto-print report. The handler takes a unit of work from the
 * shared context and passes Code and the nullable DoneState straight to the repository's
 * UpdateDoneState. It then returns true with a translated confirmation message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

internal sealed class UpdateAutoPrintStatusCommandHandler : IRequestHandler<UpdateAutoPrintStatusCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateAutoPrintStatusCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateAutoPrintStatusCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No check is made on Code or DoneState here, and exceptions from the repository
        // propagate, so a true result only follows a completed update call.
        await unitOfWork.AutoPrintReportsRepository.UpdateDoneState(request.Code, request.DoneState);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("وضعیت با موفقیت تغییر کرد"),
        };
    }
}
