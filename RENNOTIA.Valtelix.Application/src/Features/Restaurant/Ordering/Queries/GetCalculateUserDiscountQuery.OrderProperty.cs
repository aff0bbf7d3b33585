/*
 * MediatR request that carries order creation data and is answered with a BaseCommandResponse
 * wrapping a FactorAndDetailItemsParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetCalculateUserDiscountQuery : IRequest<BaseCommandResponse<FactorAndDetailItemsParamDto>>
{
    public CreateOrderingDataDto Order { get; set; }
}
