/*
 * Holds the field rules shared by document type add and update. It limits the name and summary
 * lengths and requires the parent code to match an existing parent item.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands
{
    internal sealed class DocumentTypeCommandValidator : AbstractValidator<DocumentTypeCommandDto>
    {
        public DocumentTypeCommandValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
        {
            var uow = unitOfWorkContext.GetUnitOfWork();


            // The name is required and may be 1 to 30 characters. A 31-character name fails with
            // the length message.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.DocumentTypeNameNotEntered).MaximumLength(30).WithMessage(translate.NumberOfLettersEnteredForDocumentTypeNameExceeded);
            RuleFor(c => c.Summary).MaximumLength(100).WithMessage(translate.NumberOfLettersEnteredForDocumentTypeSummeryExceeded);
            // NotEmpty fails on a null or default value. The async rule then also checks that the
            // parent exists.
            RuleFor(c => c.ParentCode).NotEmpty().WithMessage(translate.EquivalentDocumentTypeCodeNotSelectedCorrectly)
                .CustomAsync(async (parentCode, context, token) =>
                {
                    // Fetches the parent item list without an IsSale filter and fails when no item
                    // has the given code. For example, a parent code of 7 fails unless an item
                    // with code 7 is returned.
                    if (!(await uow.DocumentTypeRepository.GetParentItemsAsync()).Result.Any(x => x.Code == parentCode))
                    {
                        context.AddFailure(translate.EquivalentDocumentTypeCodeNotSelectedCorrectly);
                    }
                });


        }
    }

}
