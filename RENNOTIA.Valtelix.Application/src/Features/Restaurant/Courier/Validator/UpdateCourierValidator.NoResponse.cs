/*
 * Registers one custom async rule for courier updates that returns at once without adding a
 * failure, so this validator passes every UpdateCourierCommand.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;
public class UpdateCourierValidator : AbstractValidator<UpdateCourierCommand>
{
    public UpdateCourierValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            return;
        });
    }

}
