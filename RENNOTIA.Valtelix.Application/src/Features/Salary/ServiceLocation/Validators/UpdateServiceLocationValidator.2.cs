using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Validators;
public class UpdateServiceLocationValidator : AbstractValidator<UpdateServiceLocationCommand>
{
    public UpdateServiceLocationValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new ServiceLocationValidator(unitOfWorkContext, translate));
    }
}
