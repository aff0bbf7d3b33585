/*
 * Deletes a batch of capital documents by serial and writes one log entry for the whole batch. The
 * handler deletes through the repository first, then writes the log, then returns a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class DeleteCapitalDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
}

internal sealed class DeleteCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<DeleteCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.CapitalDocumentRepository.DeleteAsync(request.Serials);

        // The log key is the serial itself when exactly one is deleted, and a dash when there are
        // more. For example, [7] logs "7" and [7, 9] logs "-".
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(
            translate.GetValue("حذف اسناد تنخواه"), "Del",
            request.Serials.Count() > 1 ? "-" : request.Serials.First().ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = translate.DeleteFundDocumentWasSuccessful };
    }
}
