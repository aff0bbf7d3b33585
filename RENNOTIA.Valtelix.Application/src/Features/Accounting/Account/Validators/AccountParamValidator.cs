/*
 * FluentValidation validator for the account parameter object; its constructor takes a
 * unit-of-work context and a translator but adds no rules, so validation succeeds for any input.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Validators;

public class AccountParamValidator : AbstractValidator<AccountParamDto>
{
    public AccountParamValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
    }
}
