/*
 * Deletes fund transfer requests by code and then the treasury documents linked to them. Handle
 * reads the documents' serials, deletes the requests, and passes the serials to
 * DeleteTreasuryDocumentAsync, which sends a DeleteTrsDocumentCommand through MediatR and returns
 * its message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

internal sealed class DeleteFundTransferRequestCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator)
    : IRequestHandler<DeleteFundTransferRequestCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext UnitOfWorkContext { get; } = unitOfWorkContext;
    private ITranslate Translate { get; } = translate;
    private IMediator Mediator { get; } = mediator;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFundTransferRequestCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = UnitOfWorkContext.GetUnitOfWork();

        // The serials are read before the requests are deleted, because they are looked up by the
        // same codes.
        var trsDocumentSerials =
            await unitOfWork.FundTransferRequestRepository.GetTrsDocumentSerialsAsync(codes: request.Codes);

        await unitOfWork.FundTransferRequestRepository.DeleteAsync(request.Codes);

        var message = await DeleteTreasuryDocumentAsync(trsDocumentSerials);

        // Data is always true; the document deletion message and a translated request-deleted text
        // are joined with an HTML line break.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = message + "</br>" + Translate.GetValue("درخواست انتقال وجه حذف شد")
        };
    }

    private async Task<string> DeleteTreasuryDocumentAsync(IEnumerable<long> trsDocumentSerials)
    {
        var request = new DeleteTrsDocumentCommand
        {
            RequesterSystem = SystemModule.Treasury,
            Serials = trsDocumentSerials
        };

        // RequesterSystem marks Treasury as the caller, and only the response message is used.
        var response = await Mediator.Send(request);
        return response.Message;
    }
}
