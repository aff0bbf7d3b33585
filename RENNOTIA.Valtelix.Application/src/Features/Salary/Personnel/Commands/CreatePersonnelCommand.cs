/*
 * Create request: it inherits every PersonnelParamDto field and is answered with the new record's
 * long code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public class CreatePersonnelCommand : PersonnelParamDto,
    IRequest<BaseCommandResponse<long>>
{
}
