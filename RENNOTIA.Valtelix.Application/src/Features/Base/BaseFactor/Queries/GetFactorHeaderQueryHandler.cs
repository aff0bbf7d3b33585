/*
 * Loads one factor header by serial and fiscal year and fills its local date fields from the
 * stored dates. It then reads the "DefaultCustomer" key value through the mediator. Unless the
 * header's correspondent is that customer, the correspondent name is copied into the title. When
 * no header is found, Data is null.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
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
        // The repository takes a collection of serials. A one-element list is passed here, and
        // only the first row returned is used.
        var data = await _unitOfWorkContext.GetUnitOfWork()
            .BaseFactorRepository.GetHeaderAsync([request.Serial], request.FiscalYear);

        var factorHeader = data.FirstOrDefault();

        if (factorHeader != null)
        {
            factorHeader.DateLocal = factorHeader.Date.GetSystemDate();
            factorHeader.RegDateLocal = factorHeader.RegDate.GetSystemDate();
        }

        // This lookup runs even when no header was found.
        var res = await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomer" },cancellationToken);
        var defaultCustomer = res.Data;
        // For the default customer, the title is left as the repository returned it.
        if (factorHeader != null && factorHeader.CorrespondentCode != defaultCustomer.ToLong(-1))
        {
            factorHeader.CorrespondentTitle = factorHeader.CorrespondentName;
        } 


        return new BaseCommandResponse<FactorHeaderDto>
        {
            Data = factorHeader
        };
    }
}
