/*
 * Holds the create rules for a product group, each checking data through the product group
 * repository. The unit of work is fetched once in the constructor and captured by every async
 * rule, so all checks of one validator instance share it. Messages are translated when the
 * validator is built, not when a rule fails. A rule passes when its lambda returns true, so each
 * repository result is returned as is, except in the code check, which inverts it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public sealed class CreateProductGroupCommandValidator: AbstractValidator<CreateProductGroupCommand>
{
    public CreateProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(p => p.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام گروه کالا درست وارد نشده است"));

        RuleFor(p => p)
            .MustAsync(async (request, token) =>
            {
                // Name goes through ToStringEmpty before the lookup. The third argument is null
                // here, where the update validator passes the group's own code.
                var result = await unitOfWork.ProductGroupRepository.CheckDuplicateNameAsync(request.Name.ToStringEmpty(), request.ParentCode,null);
                return result;
            })
            .WithMessage(translate.GetValue("نام گروه کالا تکراری است قبلا در سیستم ثبت شده است"));
        
        RuleFor(p => p.Code)
            .MustAsync(async (code, token) =>
            {
                // A missing code is accepted. A given code fails when CheckCodeExistsAsync reports
                // it exists, because its result is negated.
                if(!code.HasValue)
                    return true;
                
                var result = await unitOfWork.ProductGroupRepository.CheckCodeExistsAsync(code.Value);
                return !result;
            })
            .WithMessage(translate.GetValue("کد گروه کالا تکراری است"));
        
        RuleFor(p => p.ParentCode)
            .MustAsync(async (parentCode, token) =>
            {
                // A null parent, or a parent code of zero (cleared to null later in the handler),
                // means a top-level group, so no parent checks apply.
                if(!parentCode.HasValue || parentCode == 0)
                    return true;

                var result = await unitOfWork.ProductGroupRepository.CheckParentExistsAsync(parentCode.Value);
                return result;
            })
            .WithMessage(translate.GetValue("سرگروه وجود ندارد یا شناسه سرگروه معتبر نیست"));
        
        RuleFor(p => p.ParentCode)
            .MustAsync(async (parentCode, token) =>
            {
                // Only a null parent skips this check; a parent code of 0 is still sent to the
                // repository.
                if (!parentCode.HasValue)
                    return true;

                var result = await unitOfWork.ProductGroupRepository.CheckParentLinkedProductAsync(parentCode.Value);
                return result;
            })
            .WithMessage(translate.GetValue("امکان ایجاد زیر گروه کالا وجود ندارد. سرگروه دارای کالا می باشد"));
        
        // A subgroup may not be created under a parent that is already at the third level.
        RuleFor(p => p.ParentCode)
            .MustAsync(async (parentCode, token) =>
            {
                if (!parentCode.HasValue)
                    return true;

                var result = await unitOfWork.ProductGroupRepository.CheckTreeLevelAsync(parentCode.Value);
                return result;
            })
            .WithMessage(translate.GetValue("ایجاد زیرگروه کالا فقط تا سه سطح امکان پذیر است"));
        
        RuleFor(p => p)
            .MustAsync(async (request, token) =>
            {
                // A null or empty Id is accepted without a lookup.
                if (string.IsNullOrEmpty(request.Id))
                    return true;
                
                var result = await unitOfWork.ProductGroupRepository.CheckDuplicateIdAsync(request.Id, null,null);
                return result;
            })
            .WithMessage(translate.GetValue("شناسه گروه تکراریست"));
    }
}
