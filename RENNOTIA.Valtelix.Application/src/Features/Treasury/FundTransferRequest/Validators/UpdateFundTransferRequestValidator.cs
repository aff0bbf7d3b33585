/*
 * Validates an update-fund-transfer command: the request code must be present, and the same shared
 * rules used for create then apply.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Validators;

public class UpdateFundTransferRequestValidator : AbstractValidator<UpdateFundTransferRequestCommand>
{
    public UpdateFundTransferRequestValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // NotEmpty fails on a null or default Code, and the error text is looked up through the
        // translator.
        RuleFor(c => c.Code)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد درخواست انتقال وارد نشده"));

        Include(new FundTransferRequestValidator(unitOfWorkContext, translate));
    }
}
