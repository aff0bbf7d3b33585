using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

/// <summary>
/// Carries a terminal result in the shape of PosResultDto for logging.
/// </summary>
public class LogPosCommand : PosResultDto, IRequest<BaseCommandResponse<bool>>
{

}
