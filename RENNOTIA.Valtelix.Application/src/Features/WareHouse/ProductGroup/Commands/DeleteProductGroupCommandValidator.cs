/*
 * Guards product group deletion with three rules on Code: it must be positive, and two repository
 * checks, one for linked products and one for subgroups, must each return true. The rules share
 * the unit of work fetched once in the constructor.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public sealed class DeleteProductGroupCommandValidator: AbstractValidator<DeleteProductGroupCommand>
{
    public DeleteProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(p => p.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));
            
        RuleFor(p => p.Code)
            .MustAsync(async (code,token) =>
            {
                // Uses the same repository check that the create validator applies to a parent
                // code, but here it is given the group being deleted.
                var result=await unitOfWork.ProductGroupRepository.CheckParentLinkedProductAsync(code);
                return result;
            })
            .WithMessage(translate.GetValue("گروه کالا دارای کالا می باشد. امکان حذف وجود ندارد"));
            
        RuleFor(p => p.Code)
            .MustAsync(async (code,token) =>
            {
                var result = await unitOfWork.ProductGroupRepository.CheckSubGroupAsync(code);
                return result;
            })
            .WithMessage(translate.GetValue("گروه کالا دارای زیر گروه می باشد. امکان حذف وجود ندارد"));
    }
}
