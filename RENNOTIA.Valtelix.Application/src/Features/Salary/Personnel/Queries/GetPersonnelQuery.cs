/*
 * Single-record query: Code identifies the personnel row whose PersonnelDto is returned. An
 * unbound Code stays 0.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

public class GetPersonnelQuery : IRequest<BaseCommandResponse<PersonnelDto>>
{
    public long Code { get; set; }
}
