/*
 * MediatR request for a single personnel record, identified by Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

public class GetPersonnelQuery : IRequest<BaseCommandResponse<PersonnelDto>>
{
  public long Code { get; set; }
}
