/*
 * Declares readonly translator and unit-of-work context fields for the partial handler that
 * answers UpdateServiceLocationCommand with a boolean response. Because the fields are readonly,
 * only a constructor or an initializer can assign them.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
internal sealed partial class UpdateServiceLocationHandler : IRequestHandler<UpdateServiceLocationCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly ITranslate _translate;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    #endregion
}
