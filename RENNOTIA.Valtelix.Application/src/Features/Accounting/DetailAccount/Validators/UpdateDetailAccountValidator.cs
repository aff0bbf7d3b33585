/*
 * Validates an update to a detail account. It requires a Code and reuses the shared name and
 * currency rules. A whole-command async rule then loads the account by Code. If that account
 * exists, it reports when the requested Id belongs to another account. For users who are not
 * admins, it also refuses a change of Id or Name once accounting documents refer to the account.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Validators
{
    public class UpdateDetailAccountValidator : AbstractValidator<UpdateDetailAccountCommand>
    {
        public UpdateDetailAccountValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.Code)
                .NotEmpty().WithMessage(translate.GetValue("کد یا شناسه حساب تفصیل معتبر نیست"));
            // Include can apply these rules here only because the command is usable as a
            // DetailAccountParamDto.
            Include(new DetailAccountValidator(unitOfWorkContext, translate));
            // This rule is separate from the Code rule above, so it still runs its lookup when
            // Code is empty.
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    var detailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(command.Code);
                    // When no account is found, the later checks have nothing to compare against,
                    // so the rule stops after this one failure.
                    if (detailAccount is null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("کد یا شناسه حساب تفصیل معتبر نیست")));
                        return;
                    }

                    // An Id that differs from the stored one is a conflict only if another account
                    // already holds it. That account's Id and Name are put in the message.
                    if (command.Id.IsNotEmpty() && command.Id != detailAccount.Id)
                    {
                        var exsitsAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(command.Id!.Value);
                        if (exsitsAccount is not null)
                        {
                            context.AddFailure(string.Format(translate.Format_TafsilWithlI_Name_AlreadyCreatedInSystem,exsitsAccount.Id,exsitsAccount.Name));
                        }
                    }
                    
                    // Admin users skip this block, so they can change the Id and Name even when
                    // documents exist.
                    if (!tokenHelper.LoginInfo.IsAdminUser)
                    {
                        var hasAccoutingTurnover = await unitOfWork.DocumentRepository.HasLinkDetailAccountAsync(detailAccount.Code);
                        if (hasAccoutingTurnover && detailAccount.Id != command.Id)
                        {
                            context.AddFailure(string.Format(translate.Format_Id_HasAccoutingTurnover_EditIdImpossible,detailAccount.Id));
                        }
                        // The stored name goes through ConvertArabicToPersian before the
                        // comparison, but the incoming name is compared exactly as sent.
                        if (hasAccoutingTurnover && detailAccount.Name.ConvertArabicToPersian() != command.Name)
                        {
                            context.AddFailure(string.Format(translate.Format_Id_HasAccoutingTurnover_EditNameImpossible,detailAccount.Id));
                        }
                        
                    }
                    
                });
        }
    }
}
