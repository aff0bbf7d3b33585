/*
 * Declares readonly fields for the unit-of-work context and the translator on the partial
 * create-service-location handler, in a region of their own.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;

internal sealed partial class CreateServiceLocationCommandHandler : IRequestHandler<CreateServiceLocationCommand, BaseCommandResponse<long>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion
}
