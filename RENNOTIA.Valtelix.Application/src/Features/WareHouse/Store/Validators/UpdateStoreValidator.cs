/*
 * Validates store updates. Code must be positive, and only then is it checked for existence and,
 * for a Shop-type update, against the existing shop store. A separate rule stops a store from
 * being deactivated while one of its cash desks is open. The shared StoreValidator rules are
 * included last.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Validators;

public class UpdateStoreValidator : AbstractValidator<UpdateStoreCommand>
{
    public UpdateStoreValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(a => a.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد انبار وارد نشده"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.GetValue("کد انبار معتبر نمی باشد"));
                    }
                });

                When(c => c.StoreType == StoreType.Shop, () =>
                {
                    RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                    {
                        long shopStoreCode = await unitOfWork.StoreRepository.GetShopStoreCodeAsync();
                        
                        // This check allows a store to keep or take the shop type only when it is
                        // that store already, or when no shop store exists. For example, with shop
                        // store 5, updating store 5 as Shop passes, while updating store 7 as Shop
                        // fails.
                        if (shopStoreCode > 0 && shopStoreCode != code)
                        {
                            context.AddFailure(translate.GetValue("سیستم باید دارای فقط یک انبار فروشگاهی باشد"));
                        }

                    });
                });
                
            });
        
        // This rule sits outside DependentRules, so it runs even when Code is invalid. It fetches
        // every open cash desk and matches them by StoreCode in memory.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // Only a request that sets IsActive to false triggers the open-cash-desk lookup.
            if(command.IsActive == false)
            {
                var openCashDesks=(await unitOfWork.PosCashDeskRepository.GetOpenCashDesksAsync()).Any(x=>x.StoreCode==command.Code);
                if(openCashDesks)
                {
                    context.AddFailure(translate.GetValue("انبار دارای صندوق فروشگاهی باز است امکان غیر فعال کردن وجود ندارد"));
                }
            }
        });

        Include(new StoreValidator(translate));
    }
    
}
