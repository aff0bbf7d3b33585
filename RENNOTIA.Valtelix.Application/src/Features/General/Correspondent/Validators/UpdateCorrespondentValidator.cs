/*
 * Validates an update of one correspondent by adding the shared CorrespondentValidator rules and
 * requiring that the code be positive and belong to an existing correspondent.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators
{
    public class UpdateCorrespondentValidator : AbstractValidator<UpdateCorrespondentCommand>
    {
        public UpdateCorrespondentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IConfiguration configuration, IMediator mediator)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            Include(new CorrespondentValidator(unitOfWorkContext, translate, configuration, mediator));

            // With Cascade Stop, a code of 0 or less gets only the GreaterThan message and no
            // repository lookup; otherwise the existence check runs with code ?? 0.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0L).WithMessage(translate.CustomerCodeNotEnteredCorrectly).CustomAsync(async (code, context, token) =>
            {
                if ((await unitOfWork.CorrespondentRepository.IsEntityExistsAsync(code ?? 0)).Not())
                    context.AddFailure(translate.GetValue("کد شخص معتبر نمی باشد"));
            });
        }
    }
}
