/*
 * Validates the create command by including the shared ChequeBookValidator rules. That validator
 * targets ChequeBookParamDto, so CreateChequeBookCommand must be assignable to it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators;

public class CreateChequeBookValidator : AbstractValidator<CreateChequeBookCommand>
{
    public CreateChequeBookValidator(ITranslate translate)
    {
        Include(new ChequeBookValidator(translate));
    }
}
