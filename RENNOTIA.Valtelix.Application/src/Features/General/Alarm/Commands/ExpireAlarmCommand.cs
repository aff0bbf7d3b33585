/*
 * MediatR command carrying the code of an alarm to expire, answered with a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Alarm.Commands;

public class ExpireAlarmCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}
