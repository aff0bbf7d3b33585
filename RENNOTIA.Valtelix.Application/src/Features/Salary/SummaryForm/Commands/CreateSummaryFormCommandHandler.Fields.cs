/*
 * Declares readonly unit-of-work context and translator fields on the partial handler that answers
 * CreateSummaryFormCommand with a long response. Its imports reach into the wage-receipt,
 * treaty-row and service-location command namespaces and into domain DTOs and entities.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

internal sealed partial class CreateSummaryFormCommandHandler : IRequestHandler<CreateSummaryFormCommand, BaseCommandResponse<long>>
{
    #region Constructors & Headers
    /// <summary>
    /// Because it is readonly, only a constructor of this class can assign it.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion
}
