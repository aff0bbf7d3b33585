/*
 * Validates unit updates. A positive Code is required, and only then is it looked up, failing when
 * no unit is found. A non-empty Name must not already be taken, checked with both the name and the
 * code. The shared UnitCommandValidator rules are then included.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

public sealed class UpdateUnitCommandValidator : AbstractValidator<UpdateUnitCommand>
{
    public UpdateUnitCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(p => p.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد واحد درست وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var item = await unitOfWork.UnitRepository.GetAsync(code);
                    if (item == null)
                    {
                        context.AddFailure(translate.GetValue("واحد سنجش وجود ندارد"));
                    }
                });
            });

        // The name check does not depend on the code rules, so it still runs when Code is 0 or
        // refers to no unit.
        When(c => c.Name.IsNotEmpty(), () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                if (await unitOfWorkContext.GetUnitOfWork().UnitRepository.IsNameExistsAsync(c.Name, c.Code))
                {
                    context.AddFailure(translate.GetValue("نام واحد تکراری است"));
                }
            });
        });
        
        // The shared unit rules receive the same unit of work context and translator, so all
        // checks read from one context.
        Include(new UnitCommandValidator(unitOfWorkContext, translate));

    }

}
