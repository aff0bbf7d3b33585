/*
 * Validates a factor creation command by including every rule of FactorValidator, built with the
 * same four dependencies, and adds no rules of its own.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

public class CreateFactorValidator : AbstractValidator<CreateFactorCommand>
{
    public CreateFactorValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        Include(new FactorValidator(unitOfWorkContext, translate, tokenHelper, mediator));


    }
}
