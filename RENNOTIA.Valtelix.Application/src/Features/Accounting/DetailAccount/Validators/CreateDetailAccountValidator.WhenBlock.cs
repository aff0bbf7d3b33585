/*
 * Validates a detail-account creation command. It adds a check that the group code exists and,
 * when an Id is supplied, a check that the Id is not already taken, on top of the shared
 * DetailAccountValidator rules.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Validators;

public class CreateDetailAccountValidator : AbstractValidator<CreateDetailAccountCommand>
{
    public CreateDetailAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new DetailAccountValidator(unitOfWorkContext, translate));

        // Stop cascade: an empty group code fails NotEmpty and the repository lookup is skipped.
        RuleFor(c => c.GroupCode)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد گروه تفصیل وارد نشده است"))
            .CustomAsync(async (groupCode, context, token) =>
            {
                if (!await unitOfWork.DetailAccountGroupRepository.IsEntityExistsAsync(groupCode))
                    context.AddFailure(translate.GroupEnteredInvalid);
            });


        // The Id check runs only when the command supplies an Id.
        When(c => c.Id.IsNotEmpty(), () =>
        {
            RuleFor(c => c.Id).CustomAsync(async (id, context, token) =>
            {
                Application.DTOs.Accounting.DetailAccount.DetailAccountDto? detailAccount =
                    await unitOfWork.DetailAccountRepository.GetByIdAsync((long)id!);
                // Finding an existing account is the failure case: a new account must not reuse an
                // Id, and the message gives the existing account's name.
                if (detailAccount != null)
                    context.AddFailure(
                        string.Format(
                            translate.Format_TafsilWithlI_Name_AlreadyCreatedInSystem,
                            id, detailAccount.Name));
            });
        });
    }
}
