/*
 * Sets the DoneState of one auto-print report, chosen by Code, through the repository's
 * UpdateDoneState. It then answers with Data set to true and a fixed message passed through
 * translate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class UpdateAutoPrintStatusCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    /// <summary>
    /// Nullable and passed to UpdateDoneState unchanged, so the handler itself gives no meaning to
    /// null.
    /// </summary>
    public short? DoneState { get; set; }
}

internal sealed class UpdateAutoPrintStatusCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateAutoPrintStatusCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateAutoPrintStatusCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.AutoPrintReportsRepository.UpdateDoneState(request.Code, request.DoneState);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("وضعیت با موفقیت تغییر کرد"),
        };
    }
}
