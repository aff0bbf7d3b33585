/*
 * Validates a create-statement command by including every rule of BankStatementCommandValidator,
 * which gets the same unit-of-work context and translator.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public sealed class CreateBankStatementCommandValidator : AbstractValidator<CreateBankStatementCommand>
{
    public CreateBankStatementCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.Include(new BankStatementCommandValidator(unitOfWorkContext, translate));
    }
}
