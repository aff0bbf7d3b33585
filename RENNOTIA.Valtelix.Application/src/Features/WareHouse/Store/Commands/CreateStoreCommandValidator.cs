/*
 * Validates store creation. A positive code must not already exist, and a new Shop store is
 * refused once any shop store exists. The shared name, summary and type rules come from
 * StoreCommandValidator, which the update validator includes too.
 */
using MediatR;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Domain.Entities;
using RENNOTIA.Valtelix.Application.Contracts.Public;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands
{


    public sealed class CreateStoreCommandValidator : AbstractValidator<CreateStoreCommand>
    {
        public CreateStoreCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The duplicate check only runs when Code.ToLong(-1) gives a value above zero; any
            // other code is not checked against existing stores here.
            When(c => c.Code.ToLong(-1) > 0, () =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        // This rule takes the unit of work at validation time, while the shop rule
                        // below uses the one taken when the validator was built.
                        if (await unitOfWorkContext.GetUnitOfWork().StoreRepository.IsEntityExistsAsync(code.Value))
                            context.AddFailure(translate.GetValue("کد انبار تکراری است"));
                    });
            });

            When(c => c.StoreType == StoreType.Shop, () =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    // A shop store code above zero means one already exists, so creating a second
                    // Shop store fails whatever Code holds.
                    if (await unitOfWork.StoreRepository.GetShopStoreCodeAsync() > 0)
                        context.AddFailure(translate.GetValue("سیستم باید دارای فقط یک انبار فروشگاهی باشد"));
                });
            });

            // CreateStoreCommand must be assignable to StoreCommandDto for this to compile; the
            // shared rules then run alongside those above.
            Include(new StoreCommandValidator(unitOfWorkContext, translate));
        }
    }

    internal sealed class StoreCommandValidator : AbstractValidator<StoreCommandDto>
    {
        public StoreCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Name is required and capped at 50 characters, Summary may be empty but not over 100,
            // and StoreType must be a defined StoreType value.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام انبار وارد نشده است"))
                .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام انبار بیش از حد مجاز است"));
            RuleFor(c => c.Summary).MaximumLength(100).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات انبار بیش از حد مجاز است"));
            RuleFor(c => c.StoreType).IsInEnum().WithMessage(translate.GetValue("نوع انبار معتبر نمی باشد"));
        }
    }
}
