/*
 * Holds the rules shared by create and update requests. The name must be present and at most 30
 * characters. The summary may be at most 100 characters. The parent code must be non-default and
 * must appear among the repository's parent items. Both CreateDocumentTypeCommandValidator and
 * UpdateDocumentTypeCommandValidator include these rules.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

internal sealed class DocumentTypeCommandValidator : AbstractValidator<DocumentTypeCommandDto>
{
    public DocumentTypeCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.DocumentTypeNameNotEntered)
            .MaximumLength(30).WithMessage(translate.NumberOfLettersEnteredForDocumentTypeNameExceeded);

        RuleFor(c => c.Summary).MaximumLength(100)
            .WithMessage(translate.NumberOfLettersEnteredForDocumentTypeSummeryExceeded);

        RuleFor(c => c.ParentCode).NotEmpty().WithMessage(translate.EquivalentDocumentTypeCodeNotSelectedCorrectly).CustomAsync(async (parentCode, context, token) =>
        {
            // The parent list is fetched anew on each validation. A parent code missing from the
            // list gets the same message as an empty one.
            if (!((await uow!.DocumentTypeRepository.GetParentItemsAsync()).Result!.Any(x => x.Code == parentCode)))
            {
                context.AddFailure(translate.EquivalentDocumentTypeCodeNotSelectedCorrectly);
            }
        });
    }
}
