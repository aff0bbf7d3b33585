/*
 * Request for one education type by its short Code, answered with an EducationTypeDto wrapped in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Queries;

public class GetEducationTypeQuery : IRequest<BaseCommandResponse<EducationTypeDto>>
{
    public short Code { get; set; }
}
