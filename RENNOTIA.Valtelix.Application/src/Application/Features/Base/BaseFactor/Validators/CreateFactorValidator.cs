/*
 * Checks CreateFactorCommand by including every rule of FactorValidator, built from the same four
 * dependencies, so factor creation follows the shared factor rules and adds none of its own.
 */
using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories;
using Application.Contracts.IRepositories.Base;
using Application.Features.Base.BaseFactor.Commands;
using FluentValidation;
using MediatR;
using Utils;

namespace Application.Features.Base.BaseFactor.Validators;

public class CreateFactorValidator : AbstractValidator<CreateFactorCommand>
{
    public CreateFactorValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        Include(new FactorValidator(unitOfWorkContext, translate, tokenHelper, mediator));
    }
}
