/*
 * Validates UpdateUserTaskCommand by including every rule of UserTaskCommandValidator, built with
 * the same configuration, unit of work, translator and token helper, and adds no rules of its own.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands
{
    internal sealed class UpdateUserTaskCommandValidator : AbstractValidator<UpdateUserTaskCommand>
    {
        public UpdateUserTaskCommandValidator(IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            Include(new UserTaskCommandValidator(configuration, unitOfWorkContext, translate, tokenHelper));
        }
    }
}
