/*
 * Undoes the most recent treasury operation on one cheque. It locates the serial of that cheque's
 * latest document, deletes that whole document through the mediator, and then writes a deletion
 * log entry. The request's IsChequeIn flag tells the repository whether the code refers to an
 * incoming or an outgoing cheque.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
#region Requests
#endregion Requests

internal sealed partial class DeleteLastChequeOperationCommandHandler : IRequestHandler<DeleteLastChequeOperationCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion Fields

    #region Constructors

    public DeleteLastChequeOperationCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        #region Init Parameters

        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;

        #endregion Init Parameters
    }

    #endregion Constructors

    #region Methods

    public async Task<BaseCommandResponse<bool>> Handle(DeleteLastChequeOperationCommand request, CancellationToken cancellationToken)
    {
        #region Init Parameters
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion Init Parameters
        // One serial is fetched per call, so each request removes only one document for the
        // cheque.
        long serial = await unitOfWork.TreasuryDocumentRepository.GetLastChequeOperationDocumentSerialAsync(request.ChequeCode,request.IsChequeIn);
        var response = await _mediator.Send(new DeleteTrsDocumentCommand
        {
            Serials = [serial],
            RequesterSystem = SystemModule.Treasury
        }, cancellationToken);


        #region Insert Log

        // The log text joins two translated labels with the cheque code under the action tag Del.
        // It is written after the delete, whatever message the delete returned.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync
            (
            logContent: _translate.GetValue("حذف آخرین عملیات چک") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCode.ToString(), 
            "Del"
            );

        #endregion Insert Log


        // Data is always true here; the caller sees the real outcome through the delete command's
        // message.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = response.Message
        };
    }

    #endregion Methods

}
