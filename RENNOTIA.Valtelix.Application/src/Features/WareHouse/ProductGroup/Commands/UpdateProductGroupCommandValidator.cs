/*
 * Validates a product group update against the stored group. The code must be positive and must
 * exist, the name must be non-empty and not a duplicate, and any Id given must not be a duplicate.
 * Unlike in the create rules, the code check here passes when the code exists. The duplicate
 * checks look up the stored parent and pass the group's own code as the third argument.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;

public sealed class UpdateProductGroupCommandValidator: AbstractValidator<UpdateProductGroupCommand>
{
    public UpdateProductGroupCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(p => p.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));
            
        RuleFor(p => p.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام گروه کالا درست وارد نشده است"));
            
        RuleFor(p => p)
            .MustAsync(async (request, token) =>
            {
                // The parent is read from the stored group because the command carries none. If
                // GetAsync yields null, the null-conditional operator passes a null parent to the
                // name check.
                var productGroupDto = await unitOfWork.ProductGroupRepository.GetAsync(request.Code);
                var result = await unitOfWork.ProductGroupRepository.CheckDuplicateNameAsync(request.Name.ToStringEmpty(), productGroupDto?.ParentCode, request.Code);
                return result;
            })
            .WithMessage(translate.GetValue("نام گروه کالا تکراری است قبلا در سیستم ثبت شده است"));
        
        RuleFor(p => p.Code)
            .MustAsync(async (code, token) =>
            {
                var result = await unitOfWork.ProductGroupRepository.CheckCodeExistsAsync(code);
                return result;
            })
            .WithMessage(translate.GetValue("کد گروه کالا معتبر نمی باشد"));
        
        RuleFor(p => p)
            .MustAsync(async (request, token) =>
            {
                if (string.IsNullOrEmpty(request.Id))
                    return true;
                
                // This rule gets the parent from GetParentCodeAsync, where the name rule reads it
                // from GetAsync.
                var parentCode = await unitOfWork.ProductGroupRepository.GetParentCodeAsync(request.Code);
                var result = await unitOfWork.ProductGroupRepository.CheckDuplicateIdAsync(request.Id, parentCode, request.Code);
                return result;
            })
            .WithMessage(translate.GetValue("شناسه گروه تکراریست"));
    }
}
