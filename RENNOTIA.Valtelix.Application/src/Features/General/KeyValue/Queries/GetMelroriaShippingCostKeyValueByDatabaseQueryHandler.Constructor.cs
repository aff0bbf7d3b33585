/*
 * Constructs the partial by-database shipping-cost query handler, which answers with a
 * MelroriaServiceCostKeyValueDto, by storing the supplied unit-of-work context in
 * _unitOfWorkContext without a null check.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetMelroriaShippingCostKeyValueByDatabaseQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueByDatabaseQuery, BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    public GetMelroriaShippingCostKeyValueByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
}
