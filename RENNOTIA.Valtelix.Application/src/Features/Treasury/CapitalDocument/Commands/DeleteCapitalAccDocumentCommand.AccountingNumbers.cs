/*
 * Removes the accounting documents linked to a set of capital documents within the login's current
 * fiscal year. It first reads the linked accounting numbers. It then clears each capital
 * document's link. Finally it asks the accounting module, through the mediator, to delete those
 * numbers, naming Treasury as the requesting system.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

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
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalAccDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The fiscal year comes from the login, not from the documents, so links in other years
        // are neither read nor cleared.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // The numbers have to be read before the links are cleared. The loop below sets each link
        // to null, after which this lookup would find nothing to delete.
        var accountingNumbers = await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(request.Serials, fiscalYear);

        // Each serial's link is cleared with its own repository call, in the order the serials are
        // given.
        for (int i = 0; i < request.Serials.Count(); i++)
        {
            var serial = request.Serials.ElementAt(i);
            await unitOfWork.CapitalDocumentRepository.UpdateAccDocumentNumberAsync(serial, null, fiscalYear);
        }

        // The accounting documents are deleted only after every link has been cleared.
        await _mediator.Send(new DeleteDocumentCommand() { Numbers = accountingNumbers, FiscalYear = fiscalYear, RequesterSystem = SystemModule.Treasury });

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteAccountFundDocumentWasSuccessful
        };
    }
}
