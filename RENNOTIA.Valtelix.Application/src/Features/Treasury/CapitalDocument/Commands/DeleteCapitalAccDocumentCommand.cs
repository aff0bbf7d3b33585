/*
 * Detaches and deletes the accounting documents of a set of capital documents. For the login's
 * current fiscal year, the handler reads the accounting numbers linked to the serials and clears
 * each serial's link by setting it to null. It then sends a DeleteDocumentCommand for the numbers
 * it read. The numbers must be read before the links are cleared, because the lookup goes through
 * those links.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class DeleteCapitalAccDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
}

internal sealed class DeleteCapitalAccDocumentCommandHandler : IRequestHandler<DeleteCapitalAccDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    public DeleteCapitalAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalAccDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The same fiscal year scopes the lookup, every link reset and the delete request.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var accDocumentNumbers = await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(request.Serials, fiscalYear);
        // Each serial gets its own update call, so n serials mean n repository round trips.
        foreach (var serial in request.Serials)
            await unitOfWork.CapitalDocumentRepository.UpdateAccDocumentNumberAsync(serial, null, fiscalYear);
        // The list of numbers is materialized before it is handed to the accounting feature.
        // Treasury is named as the requesting module.
        await _mediator.Send(new DeleteDocumentCommand()
        {
            Numbers = accDocumentNumbers.ToList(),
            RequesterSystem = SystemModule.Treasury,
            FiscalYear = fiscalYear
        });

        // The response is built without reading the delete command's result.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteAccountFundDocumentWasSuccessful
        };
    }
}
