/*
 * Declares readonly unit-of-work context and translator fields on the partial handler that answers
 * UpdateSummaryFormCommand with a boolean response. Because they are readonly, only a constructor
 * or an initializer can assign them.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
internal sealed partial class UpdateSummaryFormCommandHandler : IRequestHandler<UpdateSummaryFormCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion
}
