/*
 * Validates a create-fund-transfer command with only the shared fund-transfer rules, built from
 * the unit-of-work context and the translator.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Validators;

public class CreateFundTransferRequestValidator : AbstractValidator<CreateFundTransferRequestCommand>
{
    public CreateFundTransferRequestValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Create adds no rules of its own, unlike update, which also requires Code.
        Include(new FundTransferRequestValidator(unitOfWorkContext, translate));
    }
}
