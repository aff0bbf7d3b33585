using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

/// <summary>
/// Reads one invoice header by serial within the given fiscal year.
/// </summary>
public class GetFactorHeaderQuery : IRequest<BaseCommandResponse<FactorHeaderDto>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class GetFactorHeaderQueryHandler : IRequestHandler<GetFactorHeaderQuery, BaseCommandResponse<FactorHeaderDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;

    public GetFactorHeaderQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<FactorHeaderDto>> Handle(GetFactorHeaderQuery request, CancellationToken cancellationToken)
    {
        // Only the first matching row is used. Data is null when nothing matches.
        var factorHeader =
            (await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetHeaderAsync([request.Serial],
                request.FiscalYear)).FirstOrDefault();

        if (factorHeader != null)
        {
            // The local date fields are derived from the stored dates on every read.
            factorHeader.DateLocal = factorHeader.Date.GetSystemDate();
            factorHeader.RegDateLocal = factorHeader.RegDate.GetSystemDate();
        }

        // This lookup runs even when no header was found.
        var defaultCustomer = (await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken)).Data;
        // Any correspondent other than the configured default customer shows its own name as the
        // title. The default customer keeps the title from the repository.
        if (factorHeader != null && factorHeader.CorrespondentCode != defaultCustomer.ToLong())
        {
            factorHeader.CorrespondentTitle = factorHeader.CorrespondentName;
        }

        return new BaseCommandResponse<FactorHeaderDto>
        {
            Data = factorHeader
        };
    }
}
