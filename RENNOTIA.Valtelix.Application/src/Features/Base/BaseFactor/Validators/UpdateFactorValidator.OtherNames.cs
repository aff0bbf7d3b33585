/*
 * FluentValidation rules for updating a factor, all in one async custom rule. The rule loads the
 * stored header and fails at once if none is found. It fails if the factor is cancelled and the
 * command is not a return from cancellation. Without the "EditAndDecreaseInvoiceNetPriceAccess"
 * limit, it also fails when the new item total falls below the stored net sum.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

public class UpdateFactorValidator : AbstractValidator<UpdateFactorCommand>
{
    public UpdateFactorValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        // The unit of work is taken once, at construction, and captured by the rule.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var factor = await unitOfWork.BaseFactorRepository.GetHeaderAsync(command.Serial.GetValueOrDefault(), command.FiscalYear);
            if (!factor.Any())
            {
                context.AddFailure(translate.GetValue("فاکتور پیدا نشد"));
                return;
            }

            // There is no return here, so the net-price check can still add a second failure.
            if (factor.First().IsCanceled && command.IsReturnFromCanceled.ToBool() == false)
            {
                context.AddFailure(translate.GetValue("امکان ویرایش فاکتور ابطالی وجود ندارد"));
            }

            var hasAccess = (await mediator.Send(new CheckRoleGeneralLimitQuery { Key = "EditAndDecreaseInvoiceNetPriceAccess" })).Data;
            if (hasAccess.Not())
            {
                // Example: an item with SumPrice 100, Discount 10, Tax 9 and Toll 1 adds 100. If
                // the stored rows' SumNetPrice totals 120, the rule fails.
                decimal factorSum = default;
                foreach (var item in command.Items)
                {
                    factorSum += item.SumPrice - item.Discount + item.Tax + item.Toll;
                }
                if (factorSum < factor.Sum(x => x.SumNetPrice))
                {
                    context.AddFailure(translate.GetValue("امکان کاهش مبلغ کل فاکتور وجود ندارد"));
                    return;
                }

            }
        });
    }
}
