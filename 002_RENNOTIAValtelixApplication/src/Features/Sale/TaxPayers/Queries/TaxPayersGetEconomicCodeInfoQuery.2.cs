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

public sealed class TaxPayersGetEconomicCodeInfoQuery : IRequest<BaseCommandResponse<EconomicCodeInfoResultDto>>
{
    public string? EconomicCode { get; set; }
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
}

public sealed class TaxPayersGetEconomicCodeInfoQueryHandler : IRequestHandler<TaxPayersGetEconomicCodeInfoQuery, BaseCommandResponse<EconomicCodeInfoResultDto>>
{
    private readonly ITaxDirectService _taxDirectService;
    private readonly ITranslate _translate;

    public TaxPayersGetEconomicCodeInfoQueryHandler(ITaxDirectService taxDirectService, ITranslate translate)
    {
        _taxDirectService = taxDirectService;
        _translate = translate;
    }

    /// <summary>
    /// Validation runs inside the handler rather than in a pipeline, so errors come back as a
    /// response with Error set instead of an exception.
    /// </summary>
    public async Task<BaseCommandResponse<EconomicCodeInfoResultDto>> Handle(TaxPayersGetEconomicCodeInfoQuery request, CancellationToken cancellationToken)
    {
        var result = new BaseCommandResponse<EconomicCodeInfoResultDto>();

        var validator = new TaxPayersGetEconomicCodeInfoQueryValidator(_translate);
        var validationResult = await validator.ValidateAsync(request, cancellationToken);
        if (validationResult.IsValid.Not())
        {
            result.Error = true;
            // All failures are returned together, one message per line, so the caller sees every
            // missing field at once.
            result.Message = validationResult.Errors.Select(x => x.ErrorMessage).Join("\n");
            return result;
        }

        // The service response replaces the local result object entirely.
        result = await _taxDirectService.GetEconomicCodeInformationAsync(request.EconomicCode, request.MemoryId, request.PrivateKey);
        return result;
    }
}

public class TaxPayersGetEconomicCodeInfoQueryValidator : AbstractValidator<TaxPayersGetEconomicCodeInfoQuery>
{
    public TaxPayersGetEconomicCodeInfoQueryValidator(ITranslate translate)
    {
        // A single Custom rule on the whole object lets each empty field add its own failure
        // without stopping at the first.
        RuleFor(t => t)
            .Custom((command, context) =>
            {
                if (command.EconomicCode.IsEmpty())
                    context.AddFailure(translate.GetValue("کد اقتصادی وارد نشده است"));

                if (command.MemoryId.IsEmpty())
                    context.AddFailure(translate.GetValue("شناسه یکتای حافظه مالیاتی نمی تواند خالی باشد"));

                if (command.PrivateKey.IsEmpty())
                    context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));
            });
    }
}
