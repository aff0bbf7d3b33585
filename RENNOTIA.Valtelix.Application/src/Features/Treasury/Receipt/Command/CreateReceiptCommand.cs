/*
 * Defines the create-receipt request: the receipt parameters sent through MediatR, answered with a
 * long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;



public class CreateReceiptCommand : ReceiptParamDto, IRequest<BaseCommandResponse<long>>;
