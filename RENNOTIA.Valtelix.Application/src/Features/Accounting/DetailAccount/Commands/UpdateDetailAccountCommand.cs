/*
 * MediatR request to update the detail account identified by Code with the inherited parameter
 * fields, answered with the account's DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
public class UpdateDetailAccountCommand : DetailAccountParamDto, IRequest<BaseCommandResponse<DetailAccountDto>>
{
    public long Code { get; set; }
}
