/*
 * Declares the request for updating a shop payment: the shared shop payment fields plus the serial
 * of the treasury document to change, answered with a success flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopPayment.Commands
{
    public class UpdateShopPaymentCommand : ShopPaymentParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Serial { get; set; }
    }
}
