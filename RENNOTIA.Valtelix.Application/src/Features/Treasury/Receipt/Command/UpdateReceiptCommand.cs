/*
 * MediatR request carrying ReceiptParamDto's receipt fields plus a Serial, answered by a boolean
 * BaseCommandResponse.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Responses;

public class UpdateReceiptCommand : ReceiptParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Stays 0 unless the sender sets it.
    /// </summary>
    public long Serial { get; set; } = 0;
}
