/*
 * Request for card terminal type items as code/name pairs; it takes its parameters from
 * ComboItemParamDto and declares none itself.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.PosType.Queries;

public class GetPosTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    
}
