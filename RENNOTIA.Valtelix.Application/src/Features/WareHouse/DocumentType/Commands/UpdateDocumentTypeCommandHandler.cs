/*
 * Updates a document type by building a full replacement entity from the request and passing it to
 * the repository's UpdateAsync. It returns Data true with a translated message. The active module
 * comes from ITokenHelper login info and is checked before anything is built.
 * UpdateDocumentTypeCommandValidator reads the same module to decide whether its linked-document
 * checks apply.
 */
using RENNOTIA.Valtelix.Application.CustomExceptions;
using DocumentTypeEntity = RENNOTIA.Valtelix.Domain.Entities.Store.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

internal sealed class UpdateDocumentTypeCommandHandler : IRequestHandler<UpdateDocumentTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public UpdateDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateDocumentTypeCommand request, CancellationToken cancellationToken)
    {

        // Outside the Valtelix module no entity is built and nothing is updated, yet the success
        // reply is returned. The validator skips its linked-document checks for the same case.
        if (_tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Valtelix)
        {
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("نوع سند با موفقیت ویرایش شد")
            };
        }
        
        var uow = _unitOfWorkContext.GetUnitOfWork();
        // Every field comes from the request and nothing is read from the stored row first, so a
        // caller must send all values, not just the changed ones. The trailing request.Code is
        // what distinguishes this from the create call, which builds an entity without a code.
        var entity = new DocumentTypeEntity(request.Name, (int)request.StateInOut, request.IsDocumentable, request.IsInventoryEffectable, request.Summary, request.ParentCode, request.CorrespondentSubsidiaryAccountCode, request.ActualCostDetailAccountCode, request.ActualCostSubsidiaryAccountCode, request.InOutDetailAccountCode, request.InOutSubsidiaryAccountCode, request.InventoryDetailAccountCode, request.InventorySubsidiaryAccountCode, request.IsBaseCorrespondentChangable, request.IsOnlyConfirmedBaseFetchable, request.IsBaseRequire, request.BaseTypeCode, request.TaxPayersInvoiceTemplate, request.TaxPayersInvoiceType, true, request.Code);
        // UpdateAsync receives the whole entity, so any field left at its default in the request
        // is written as that default.
        await uow.DocumentTypeRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("نوع سند با موفقیت ویرایش شد")
        };
    }
}
