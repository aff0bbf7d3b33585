/*
 * Validates a create-standard-description command using only the shared description rules, so a
 * create request passes exactly when those rules pass, currently a non-empty Summary.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators
{
    public class CreateStandardDescriptionValidator : AbstractValidator<CreateStandardDescriptionCommand>
    {
        public CreateStandardDescriptionValidator(ITranslate translate)
        {
            // Include runs every rule of the shared validator against this command, so a rule
            // added there also applies to create requests.
            Include(new StandardDescriptionValidator(translate));
            
             

        }
    }
}
