/*
 * Validates update requests. The Code must be greater than 0. Inside the Valtelix module, the
 * stored row must exist, and if warehouse documents already use this code, the parent code, in/out
 * state, documentable flag and inventory effect may not change. Each changed field adds its own
 * failure, so one request can collect up to four. The shared rules are included for every module.
 */
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public sealed class UpdateDocumentTypeCommandValidator : AbstractValidator<UpdateDocumentTypeCommand>
{
    public UpdateDocumentTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {

        var uow = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد نوع سند وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {

            // The checks below run only when the active module is Valtelix.
            if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Valtelix)
            {
                return;
            }

            // A null result adds the not-found failure and ends only this rule. The included
            // shared rules still run.
            var documentType = await uow!.DocumentTypeRepository.GetAsync(c.Code);
            if (documentType is null)
            {
                context.AddFailure(translate.GetValue("نوع سند وجود ندارد"));
                return;
            }

            // An unused type returns here, so any of the four fields below may still change
            // freely.
            if ((await uow!.WareHouseDocumentRepository
                    .HasLinkDocumentTypeAsync(c.Code)).Not())
            {
                return;
            }
            // Each comparison is against the stored row fetched above. For example, changing only
            // IsDocumentable on a type with linked documents adds exactly one failure, which names
            // c.Name.
            if (c.ParentCode != documentType.ParentCode)
            {
                context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeEquivalentCodeImpossible, c.Name));
            }

            if (c.StateInOut != documentType.StateInOut)
            {
                context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeEntryAndExitTypeStatusImpossible, c.Name));
            }

            if (c.IsDocumentable != documentType.IsDocumentable)
            {
                context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeSubmitDocumentStatusImpossible, c.Name));
            }

            if (c.IsInventoryEffectable != documentType.IsInventoryEffectable)
            {
                context.AddFailure(string.Format(translate.Format_DocumentType_HasDocument_ChangeInventoryEffectiveStateImpossible, c.Name));
            }
        });
        // This sits outside the module check, so name, summary and parent code are validated even
        // when the custom rule returns early.
        Include(new DocumentTypeCommandValidator(translate, unitOfWorkContext));
    }
}
