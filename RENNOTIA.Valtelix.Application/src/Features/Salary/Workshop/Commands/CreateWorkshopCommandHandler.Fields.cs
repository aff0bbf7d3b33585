/*
 * Declares the readonly unit-of-work context and translator kept by the MediatR handler for
 * CreateWorkshopCommand, whose response carries a long. Being readonly, both can be set only
 * during construction.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

internal sealed partial class CreateWorkshopCommandHandler : IRequestHandler<CreateWorkshopCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
}
