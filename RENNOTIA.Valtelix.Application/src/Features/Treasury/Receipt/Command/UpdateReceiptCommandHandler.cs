using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Threading;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

/// <summary>
/// Rewrites the deposit treasury document with the request's Serial, one item per request line, so
/// the whole line set is replaced by what the request carries.
/// </summary>
internal sealed class UpdateReceiptCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator) : IRequestHandler<UpdateReceiptCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator mediator = mediator;

    /// <summary>
    /// Returns the response of the document update command unchanged.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(UpdateReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var trsItems = new List<TreasuryDocumentItemCommandDto>();

        var linkHesabPersonGroupCode = await CreateReceiptCommandHandler.GetLinkHesabPersonGroupCodeAsync(unitOfWork, request.Items);

        // Existing lines are loaded so that cheque lines keep the cheque code they already have.
        var currentItems = (await unitOfWork.TreasuryDocumentRepository.GetAllItemsAsync(request.Serial)).Result;

        foreach (var item in request.Items)
        {
            var trsItem = await CreateReceiptCommandHandler.BuildItemAsync(unitOfWork, item, linkHesabPersonGroupCode);
            trsItem.Code = item.Code;
            // Cheque lines keep the cheque code they already have.
            if (trsItem.ChequeIn != null)
                trsItem.ChequeIn.Code = item.Code == null ? null : currentItems.FirstOrDefault(x => x.Code == item.Code || x.LinkCode == item.Code)?.ChequeCode;
            trsItems.Add(trsItem);
        }

        return await mediator.Send(new UpdateTrsDocumentCommand
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem = SystemModule.Treasury,
            Serial = request.Serial,
            Number = request.Number,
        },
        cancellationToken);
    }
}
