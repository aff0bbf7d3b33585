/*
 * A MediatR update command: service location fields from ServiceLocationParamDto plus Code and Id,
 * which pick the record to change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands
{
    public class UpdateServiceLocationCommand : ServiceLocationParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
        public int Id { get; set; }
    }
}
