/*
 * Defines the cheque book update request and its validator. The constructor sets Code from the
 * given value. The code must be non-zero and match a cheque book loaded by GetAsync, and the
 * shared field rules also apply.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class UpdateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse>
{
    public UpdateChequeBookCommand(long code)
    {
        Code = code;
    }

}

public sealed class UpdateChequeBookCommandValidator : AbstractValidator<UpdateChequeBookCommand>
{
    public UpdateChequeBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد دسته چک وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var cheque = await unitOfWork.ChequeBookRepository.GetAsync(code);
                    if (cheque is null)
                        context.AddFailure(translate.GetValue("دسته چک وجود ندارد"));
                });
            });

        // These rules run independently of the Code checks, so field errors are reported even when
        // the code is missing or unknown.
        Include(new ChequeBookCommandDtoValidator(translate));
    }
}
