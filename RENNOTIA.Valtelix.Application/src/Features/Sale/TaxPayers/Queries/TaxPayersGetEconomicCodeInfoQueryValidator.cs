/*
 * Validates a request for economic-code information. The economic code, memory id and private key
 * must all be present, and each one left empty reports its own translated message.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Queries;

public class TaxPayersGetEconomicCodeInfoQueryValidator : AbstractValidator<TaxPayersGetEconomicCodeInfoQuery>
{
    public TaxPayersGetEconomicCodeInfoQueryValidator(ITranslate translate)
    {
        // A single Custom rule on the whole object lets each empty field add its own failure
        // without stopping at the first.
        RuleFor(t => t)
            .Custom((command, context) =>
            {
                // translate is captured by the lambda, so messages are looked up each time
                // validation runs. All three failures can appear together.
                if (command.EconomicCode.IsEmpty())
                    context.AddFailure(translate.GetValue("کد اقتصادی وارد نشده است"));

                if (command.MemoryId.IsEmpty())
                    context.AddFailure(translate.GetValue("شناسه یکتای حافظه مالیاتی نمی تواند خالی باشد"));

                if (command.PrivateKey.IsEmpty())
                    context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));
            });
    }
}
