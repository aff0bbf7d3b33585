/*
 * Checks an update request. Code must be above 0 and must name a contract type the repository can
 * find. The shared Name rules from ContractTypeParamValidator run alongside these checks.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Validators;

public class ContractTypeUpdateValidator : AbstractValidator<UpdateContractTypeCommand>
{
    public ContractTypeUpdateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // CascadeMode.Stop skips the lookup when Code is 0 or less, so no repository call is made
        // for such a code.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد نوع قرارداد وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                var item = await unitOfWork.ContractTypeRepository.GetAsync(code);
                if (item is null)
                {
                    context.AddFailure(translate.GetValue("قرارداد وجود ندارد"));
                }
            });
        Include(new ContractTypeParamValidator(translate));
    }
}
