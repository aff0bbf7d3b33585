/*
 * Holds the field rules that create and update requests share through Include: a non-empty
 * terminal name, and a bank account code that is non-empty and exists in BankAccountRepository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Validators;

public class PosValidator : AbstractValidator<PosParamDto>
{
    public PosValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.EnteredCardReaderName);
        RuleFor(c => c.BankAccountCode)
            .NotEmpty().WithMessage(translate.GetValue("کد حساب بانکی وارد نشده است"))
            .CustomAsync(async (bankAccountCode, context, token) =>
            {
                // The bank account lookup is async, and FluentValidation requires ValidateAsync
                // for rules of this kind.
                if ((await unitOfWork.BankAccountRepository.IsEntityExistsAsync(bankAccountCode)).Not())
                {
                    context.AddFailure(translate.GetValue("حساب بانکی معتبر نمی باشد"));
                }
            });
    }
}
