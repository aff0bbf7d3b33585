/*
 * MediatR request that reuses the detail account parameter fields, adds a group code, and answers
 * with a detail account DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

public class CreateDetailAccountCommand : DetailAccountParamDto, IRequest<BaseCommandResponse<DetailAccountDto>>
{
    public long GroupCode { get; set; }
}
