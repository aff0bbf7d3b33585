/*
 * Handles a MediatR request that deletes one auto-print report row, chosen by Code, through the
 * unit of work's AutoPrintReportsRepository, then answers with Data set to true and a fixed
 * message passed through translate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;

public class DeleteAutoPrintReportsCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteAutoPrintReportsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteAutoPrintReportsCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteAutoPrintReportsCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // No existence check is made first, so the response says true whenever DeleteAsync returns
        // without throwing.
        await unitOfWork.AutoPrintReportsRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("گزارش با موفقیت حذف شد"),
        };
    }
}
