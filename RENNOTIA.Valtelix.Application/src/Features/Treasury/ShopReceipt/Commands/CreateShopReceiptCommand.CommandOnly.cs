/*
 * Request for creating a shop receipt. It inherits the receipt fields from ShopReceiptParamDto,
 * adds the sub-system the receipt belongs to, and its MediatR response carries a long value.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands;

public class CreateShopReceiptCommand:ShopReceiptParamDto, IRequest<BaseCommandResponse<long>>
{
    public ShopSystemType SubSystem { get; set; }
}
