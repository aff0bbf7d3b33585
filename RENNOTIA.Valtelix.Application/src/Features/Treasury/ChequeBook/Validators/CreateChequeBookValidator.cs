/*
 * Validates a cheque book create command using only the shared ChequeBookValidator rules, with no
 * checks of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators
{
    public class CreateChequeBookValidator : AbstractValidator<CreateChequeBookCommand>
    {
        public CreateChequeBookValidator(ITranslate translate)
        {
            Include(new ChequeBookValidator(translate));
        }
    }
}
