/*
 * Validates a store update. The code must be positive before any lookup runs, and the store must
 * exist. A Shop type is refused when a different store is already the shop, and
 * StoreCommandValidator adds the shared field rules.
 */
using MediatR;
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands
{

    public sealed class UpdateStoreCommandValidator : AbstractValidator<UpdateStoreCommand>
    {
        public UpdateStoreCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // DependentRules runs the nested rules only when Code is above zero, so no repository
            // lookup happens for a code of 0.
            RuleFor(a => a.Code).GreaterThan(0).WithMessage(translate.GetValue("کد انبار وارد نشده")).
                DependentRules(() =>
                {
                    RuleFor(c => c.Code)
                        .CustomAsync(async (code, context, token) =>
                        {
                            if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(code))
                                context.AddFailure(translate.GetValue("کد انبار معتبر نمی باشد"));
                        });

                    When(c => c.StoreType == StoreType.Shop, () =>
                    {
                        RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                        {
                            var shopStoreCode = await unitOfWork.StoreRepository.GetShopStoreCodeAsync();
                            // A store that already is the shop may stay one: with shop code 5,
                            // updating store 5 passes, while updating store 7 fails.
                            if (shopStoreCode > 0 && shopStoreCode != code)
                                context.AddFailure(translate.GetValue("سیستم باید دارای فقط یک انبار فروشگاهی باشد"));
                        });
                    });

                });

            Include(new StoreCommandValidator(unitOfWorkContext, translate));
        }
    }
}
