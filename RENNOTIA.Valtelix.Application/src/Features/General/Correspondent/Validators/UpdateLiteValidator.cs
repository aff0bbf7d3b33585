/*
 * Validates the lite correspondent update by requiring first name, last name and address to be
 * non-empty, each with its own translated message. It checks no codes against the repositories and
 * does not include the shared CorrespondentValidator rules.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators
{
    public class UpdateLiteValidator : AbstractValidator<UpdateCorrespondentLiteCommand>
    {
        public UpdateLiteValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration, IMediator mediator)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.FName).NotEmpty().WithMessage(translate.GetValue("لطفا نام  را درست وارد کنید"));
            RuleFor(c => c.LName).NotEmpty().WithMessage(translate.GetValue("لطفا نام خانوادکی  را درست وارد کنید"));
            RuleFor(c => c.Address).NotEmpty().WithMessage(translate.GetValue("لطفا آدرس را درست وارد کنید"));
        }
    }
}
