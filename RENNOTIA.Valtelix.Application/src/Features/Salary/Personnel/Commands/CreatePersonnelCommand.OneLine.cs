/*
 * Empty subclass that turns the PersonnelParamDto fields into a MediatR create request, answered
 * with a long-valued BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public class CreatePersonnelCommand : PersonnelParamDto, IRequest<BaseCommandResponse<long>>
{  
}
