/*
 * Creates a point-of-sale invoice by building a CreateFactorCommand and sending it through
 * MediatR. The invoice header is assembled from three sources: the current POS cash desk supplies
 * the shopping center, store and desk code; the lowest-coded sale document type supplies the
 * document type; and the login info supplies the fiscal year and base currency. The request
 * supplies the items, settlements and correspondent. The command is completed against a unit of
 * work before it is sent.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Commands;

internal sealed class CreatePosInvoiceCommandHandler : IRequestHandler<CreatePosInvoiceCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public CreatePosInvoiceCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate,
        IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreatePosInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The invoice's shopping center, store and cash desk code are all read from this desk
        // object.
        var currentPosCashDesk = await unitOfWork.PosCashDeskRepository.GetCurrentAsync();
        // Every document type is loaded, then those whose parent is Sale are ordered by Code and
        // the first is kept. If none match, DocumentType is null.
        var docType = (await unitOfWork.DocumentTypeRepository.GetAllAsync())
            .Result
            .Where(x => x.ParentCode == (int)Enums.WareHouse.DocumentTypeParent.Sale)
            .OrderBy(x => x.Code)
            .FirstOrDefault();
        // Date and Time come from a single DateTime.Now reading, so a clock tick between them
        // cannot make them disagree.
        var now = DateTime.Now;
        var factor = new CreateFactorCommand
        {
            Date = now,
            Time = now.GetFullTime(),
            FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1),
            CurrencyType = new DTOs.General.CurrencyType.CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
            CurrencyRate = 1,
            DocumentType = docType,
            ShoppingCenterCode = currentPosCashDesk.ShoppingCenterCode,
            Store = new DTOs.WareHouse.Store.StoreDto { Code = currentPosCashDesk.StoreCode },
            PosCashDeskCode = currentPosCashDesk.Code,
            SaleSystemCode = (long)Enums.Sale.SaleSystemType.POS,
            IsQtyRegistration = false,
            RegistrationType = _translate.GetValue("ثبت با تسویه"),

            TrsItems = request.Settlements,
            Items = request.Items,
            CorrespondentTitle = request.CorrespondentTitle,
            CorrespondentTel = request.CorrespondentTel,
            Correspondent = new DTOs.General.Correspondent.CorrespondentDto
            {
                Code = request.CorrespondentCode
            }
        };
        // CompleteAsync is awaited on a fresh GetUnitOfWork call before sending. Only the Data and
        // Message of the factor command's result are copied into this handler's response.
        var result = await _mediator.Send(await factor.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);
        return new BaseCommandResponse<long>
        {
            Data = result.Data,
            Message = result.Message,
        };
    }
}
