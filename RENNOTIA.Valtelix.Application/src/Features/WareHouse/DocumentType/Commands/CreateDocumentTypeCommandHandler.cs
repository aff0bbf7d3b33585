/*
 * Turns a create request into a new document type entity and inserts it through the repository of
 * the unit of work taken from the shared context. It then returns the entity's Code and a
 * translated success message. Validation is done separately by CreateDocumentTypeCommandValidator,
 * so the handler itself checks nothing.
 */
using DocumentTypeEntity = RENNOTIA.Valtelix.Domain.Entities.Store.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

internal sealed class CreateDocumentTypeCommandHandler : IRequestHandler<CreateDocumentTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    private readonly ITranslate _translate;

    public CreateDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateDocumentTypeCommand request, CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        // The argument order matches the update handler's. The only difference is that update adds
        // request.Code as a last argument, while here no code is given. The StateInOut enum is
        // cast to int because the entity stores it as a number.
        var entity = new DocumentTypeEntity(request.Name, (int)request.StateInOut, request.IsDocumentable, request.IsInventoryEffectable, request.Summary, request.ParentCode, request.CorrespondentSubsidiaryAccountCode, request.ActualCostDetailAccountCode, request.ActualCostSubsidiaryAccountCode, request.InOutDetailAccountCode, request.InOutSubsidiaryAccountCode, request.InventoryDetailAccountCode, request.InventorySubsidiaryAccountCode, request.IsBaseCorrespondentChangable, request.IsOnlyConfirmedBaseFetchable, request.IsBaseRequire, request.BaseTypeCode, request.TaxPayersInvoiceTemplate, request.TaxPayersInvoiceType, true);
        await uow.DocumentTypeRepository.InsertAsync(entity);

        // Code is read from the entity after InsertAsync completes, so the response carries
        // whatever value the entity holds at that point.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("نوع سند با موفقیت ثبت شد")
        };
    }
}
