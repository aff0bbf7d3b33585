/*
 * Deletes fund transfer requests by their codes, together with the treasury documents linked to
 * them. Handle reads the linked document serials and deletes the request rows. It then sends a
 * DeleteTrsDocumentCommand for those serials through the mediator and joins that command's message
 * with a translated confirmation.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Country.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

internal sealed class DeleteFundTransferRequestCommandHandler : IRequestHandler<DeleteFundTransferRequestCommand, BaseCommandResponse<bool>>
{
    #region Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;
    #endregion

    #region Constructor

    public DeleteFundTransferRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    #endregion

    #region Methods

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFundTransferRequestCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Serials are read before the delete so they are collected while the request rows still
        // exist. The first argument is passed as null.
        var trsDocumentSerials = await unitOfWork.FundTransferRequestRepository.GetTrsDocumentSerialsAsync(null,request.Codes);

      
        await unitOfWork.FundTransferRequestRepository.DeleteAsync(request.Codes);


        var resultMessage = await DeleteTreasuryDocumentAsync(trsDocumentSerials);


        // Data is always true here. The document message and the confirmation are separated by an
        // HTML line break.
        return new BaseCommandResponse<bool>() { Data = true, Message = resultMessage + "</br>" + translate.GetValue("درخواست انتقال وجه حذف شد") };
    }

    /// <summary>
    /// Tags the request as coming from the treasury module and returns only the message of the
    /// document deletion response.
    /// </summary>
    async Task<string> DeleteTreasuryDocumentAsync(IEnumerable<long> trsDocumentSerials)
    {
        var command = new DeleteTrsDocumentCommand()
        {
            RequesterSystem = SystemModule.Treasury,
            Serials = trsDocumentSerials
        };

        var documentResult = await mediator.Send(command);


        return documentResult.Message;
    }
}
    #endregion
