/*
 * Empty subclass that turns the PersonnelParamDto fields into a MediatR update request, answered
 * with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;
public class UpdatePersonnelCommand : PersonnelParamDto, IRequest<BaseCommandResponse<bool>>
{  
}
