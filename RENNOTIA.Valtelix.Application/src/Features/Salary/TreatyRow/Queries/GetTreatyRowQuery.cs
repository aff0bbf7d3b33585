/*
 * Mediator request for a single treaty row, identified by its long Code, answered with a
 * TreatyRowDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

public class GetTreatyRowQuery : IRequest<BaseCommandResponse<TreatyRowDto>>
{
    public long Code { get; set; }
}
