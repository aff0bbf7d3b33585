/*
 * Validates store creation. The shared StoreValidator rules cover name, summary and store type.
 * This class adds two code checks: an explicitly supplied positive Code must not already exist,
 * and a Shop-type store is refused when a shop store already exists. Both checks query the store
 * repository of the current unit of work.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Validators;

public class CreateStoreValidator : AbstractValidator<CreateStoreCommand>
{
    public CreateStoreValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The duplicate-code rule is registered only when Code.ToLong() is positive, so a request
        // without a code skips this lookup.
        When(c => c.Code.ToLong() > 0, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWorkContext.GetUnitOfWork().StoreRepository.IsEntityExistsAsync(code!.Value))
                {
                    context.AddFailure(translate.GetValue("کد انبار تکراری است"));
                }
            });
        });

        // Any positive shop store code means one already exists. Creating a second Shop store then
        // fails whatever Code the request carries.
        When(c => c.StoreType == StoreType.Shop, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                long storeCode = await unitOfWork.StoreRepository.GetShopStoreCodeAsync();
                if (storeCode > 0)
                {
                    context.AddFailure(translate.GetValue("سیستم باید دارای فقط یک انبار فروشگاهی باشد"));
                }

            });
        });
        
        // Include merges the shared StoreParamDto rules, so they run alongside the create-specific
        // ones above.
        Include(new StoreValidator(translate));

    }
}
