/*
 * MediatR request that reuses the detail account parameter fields, adds the code of the account to
 * update, and answers with the account DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

public class UpdateDetailAccountCommand : DetailAccountParamDto, IRequest<BaseCommandResponse<DetailAccountDto>>
{
    public long Code { get; set; }
}
