/*
 * Rejects codes that are not greater than 0. One async rule then loads every document type, fails
 * when the code is not found, and otherwise adds a separate failure for each blocking condition:
 * parent code 15, being another type's base type, linked warehouse documents, and use in value
 * added tax definitions. These failures accumulate, so one request can get several messages.
 */
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public sealed class DeleteDocumentTypeCommandValidator : AbstractValidator<DeleteDocumentTypeCommand>
{
    public DeleteDocumentTypeCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد نوع سند وارد نشده است"));
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            // GetAllAsync is called with no filter, sort or page arguments. If its Result is null,
            // mockData is null and item becomes null, so the request fails as not found and the
            // rule returns early.
            var mockData = (await uow!.DocumentTypeRepository.GetAllAsync()).Result?.ToArray();

            var item = mockData?.FirstOrDefault(x => x.Code == c.Code);
            if (item is null)
            {
                context.AddFailure(translate.GetValue("نوع سند وجود ندارد"));
                return;
            }
            // There is no return here, so the later checks still run and can add further failures
            // for the same code.
            if (item.ParentCode == 15)
            {
                context.AddFailure(translate.DocumentType_EditImpossible);
            }
            if (mockData!.Any(x => x.BaseTypeCode == c.Code))
            {
                // Only the first type whose BaseTypeCode equals this code is named in the message,
                // even if several depend on it.
                context.AddFailure(string.Format(translate.GetValue("نوع سند {0} مبنای نوع سند {1} است. امکان حذف وجود ندارد"), item.Name, mockData.First(x => x.BaseTypeCode == c.Code).Name));
            }
            if (await uow!.WareHouseDocumentRepository.HasLinkDocumentTypeAsync(c.Code))
            {
                context.AddFailure(string.Format(translate.Format_DocumentTypeCode_HasDocument_DeleteImpossible, c.Code));
            }
            if (await uow.ValueAddedTaxRepository.HasLinkDocumentTypeAsync(c.Code))
            {
                context.AddFailure(string.Format(translate.Format_DocumentTypeCode_UsedInAddedValueDefinition_DeleteImpossible, c.Code));
            }
        });
    }
}
