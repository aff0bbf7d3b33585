/*
 * Validates an update-factor command with one asynchronous rule over the whole command. It loads
 * the factor header by serial and fiscal year and fails and stops if none is found. It rejects
 * edits of canceled factors unless the command marks a return from cancellation. When the
 * role-limit query for decreasing net price returns false, it rejects a new item total below the
 * stored net total.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

public class UpdateFactorValidator : AbstractValidator<UpdateFactorCommand>
{
    public UpdateFactorValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {

            // A null serial becomes 0 through GetValueOrDefault.
            var factor = await unitOfWork.BaseFactorRepository.GetHeaderAsync([command.Serial.GetValueOrDefault()], command.FiscalYear);
            if (!factor.Any())
            {
                context.AddFailure(translate.GetValue("فاکتور پیدا نشد"));
                return;
            }

            // There is no return here, so a canceled factor also goes through the price check
            // below.
            if (factor.First().IsCanceled && command.IsReturnFromCanceled.ToBool().Not())
            {
                context.AddFailure(translate.GetValue("امکان ویرایش فاکتور ابطالی وجود ندارد"));
            }

            // CancellationToken.None is passed rather than the rule's token, so this lookup
            // ignores validation cancellation.
            if ((await mediator.Send(new CheckRoleGeneralLimitQuery { Key = "EditAndDecreaseInvoiceNetPriceAccess" }, CancellationToken.None)).Data!.Not())
            {
                var newSum = 0m;
                foreach (var i in command.Items)
                {
                    // Each item adds price minus discount plus tax and toll; for example, 100 - 10
                    // + 9 + 1 gives 100.
                    newSum += i.SumPrice - i.Discount + i.Tax + i.Toll;
                }

                // The sum covers every returned header row, and a total equal to the stored one
                // passes.
                if (newSum < factor.Sum(x => x.SumNetPrice))
                {
                    context.AddFailure(translate.GetValue("امکان کاهش مبلغ کل فاکتور وجود ندارد"));
                }
            }
        });
    }
}
