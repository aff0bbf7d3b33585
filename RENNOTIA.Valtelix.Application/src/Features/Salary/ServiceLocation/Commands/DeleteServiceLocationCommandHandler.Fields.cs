/*
 * Declares readonly fields for the unit-of-work context and the translator on the partial handler
 * that answers DeleteServiceLocationCommand with a boolean response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;

internal sealed partial class DeleteServiceLocationCommandHandler : IRequestHandler<DeleteServiceLocationCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion
}
