/*
 * Removes an auto-print report by its code through the current unit of work's repository and
 * reports success with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class DeleteAutoPrintReportsCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Key of the report, passed unchanged to DeleteAsync with no range check here.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class DeleteAutoPrintReportsCommandHandler
    : IRequestHandler<DeleteAutoPrintReportsCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteAutoPrintReportsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteAutoPrintReportsCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.AutoPrintReportsRepository.DeleteAsync(request.Code);

        // Data is always true once DeleteAsync returns without throwing; the handler does not
        // inspect whether anything was removed.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("گزارش با موفقیت حذف شد")
        };
    }
}
