/*
 * A MediatR request that carries the payment fields it inherits from PaymentParamDto and is
 * answered with a response wrapping a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;

public class CreatePaymentCommand : PaymentParamDto,
    IRequest<BaseCommandResponse<long>>
{
}
