/*
 * MediatR request to create a detail account from the inherited parameter fields plus GroupCode,
 * answered with the created account's DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
public class CreateDetailAccountCommand : DetailAccountParamDto, IRequest<BaseCommandResponse<DetailAccountDto>>
{
    public long GroupCode { get; set; }
}
