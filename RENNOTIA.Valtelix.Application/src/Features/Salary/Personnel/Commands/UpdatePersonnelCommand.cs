/*
 * Update request: it carries every PersonnelParamDto field and is answered with a bool success
 * flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public class UpdatePersonnelCommand : PersonnelParamDto,
    IRequest<BaseCommandResponse<bool>>
{
}
