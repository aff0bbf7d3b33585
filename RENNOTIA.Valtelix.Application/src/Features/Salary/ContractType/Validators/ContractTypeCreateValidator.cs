/*
 * Validates a create request by including the shared name rules from ContractTypeParamValidator.
 * It adds no rules of its own, so no code check applies.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Validators;

public class ContractTypeCreateValidator : AbstractValidator<CreateContractTypeCommand>
{
    public ContractTypeCreateValidator(ITranslate translate)
    {
        Include(new ContractTypeParamValidator(translate));
    }
}
