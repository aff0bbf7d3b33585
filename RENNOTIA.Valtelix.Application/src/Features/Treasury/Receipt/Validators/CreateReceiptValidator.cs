/*
 * Validates a create-receipt command using the shared receipt rules from ReceiptValidator, with no
 * rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Validators;
public class CreateReceiptValidator : AbstractValidator<CreateReceiptCommand>
{
    public CreateReceiptValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new ReceiptValidator(unitOfWorkContext, translate));

    }
}
