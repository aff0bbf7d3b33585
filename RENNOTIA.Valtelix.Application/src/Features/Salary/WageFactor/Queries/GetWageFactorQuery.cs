/*
 * Mediator request for one wage factor, identified by its short Code, answered with a
 * WageFactorDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetWageFactorQuery : IRequest<BaseCommandResponse<WageFactorDto>>
{
    public short Code { get; set; }
}
