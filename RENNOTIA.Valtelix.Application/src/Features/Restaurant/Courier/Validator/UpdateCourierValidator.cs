/*
 * Supplies the FluentValidation validator for UpdateCourierCommand, which holds one asynchronous
 * custom rule over the whole command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;

/// <summary>
/// Unlike the create and delete courier validators, this one runs no repository lookup, duplicate
/// check or order-history check.
/// </summary>
public class UpdateCourierValidator : AbstractValidator<UpdateCourierCommand>
{
    public UpdateCourierValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        // This rule has no checks, so every update command passes this validator.
        var response = RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
           
        });
    }
}
