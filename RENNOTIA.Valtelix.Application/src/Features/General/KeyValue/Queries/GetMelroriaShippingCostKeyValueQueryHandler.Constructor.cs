/*
 * Constructs the partial Melroria shipping-cost query handler, which answers with
 * MelroriaShippingCostKeyValueDto, by storing the supplied unit-of-work context in
 * _unitOfWorkContext with no null check.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetMelroriaShippingCostKeyValueQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueQuery, BaseCommandResponse<MelroriaShippingCostKeyValueDto>>
{
    public GetMelroriaShippingCostKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
}
