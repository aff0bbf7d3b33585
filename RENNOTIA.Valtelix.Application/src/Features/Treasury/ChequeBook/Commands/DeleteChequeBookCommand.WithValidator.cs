/*
 * Defines the cheque book delete request and its validator. The validator requires a non-zero code
 * and an existing cheque book, and it refuses the delete when a treasury document is linked to
 * that cheque book.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class DeleteChequeBookCommand : IRequest<BaseCommandResponse>
{
    public DeleteChequeBookCommand(long code)
    {
        Code = code;
    }

    public long Code { get; set; }
}

public sealed class DeleteChequeBookCommandValidator : AbstractValidator<DeleteChequeBookCommand>
{
    public DeleteChequeBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد دسته چک وارد نشده است"))
            .DependentRules(() =>
            {
                // Runs only once NotEmpty passes, so a Code of 0 never reaches the repositories.
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var entity = await unitOfWork.ChequeBookRepository.GetAsync(code);
                    if (entity is null)
                    {
                        context.AddFailure(translate.GetValue("دسته چک وجود ندارد"));
                        // Returning here skips the link lookup, so a missing cheque book yields
                        // one failure instead of two.
                        return;
                    }

                    // Example: code 8 exists and HasLinkChequeBookAsync(8) returns true, so the
                    // validator adds a failure and the delete is refused.
                    var checkIsLink = await unitOfWork.TreasuryDocumentRepository.HasLinkChequeBookAsync(code);
                    if (checkIsLink)
                        context.AddFailure(translate.GetValue("امکان حذف به دلیل صدور چک پرداختی وجود ندارد"));
                });
            });
    }
}
