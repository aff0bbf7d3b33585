/*
 * Adds the Code of the summary form being changed to the SummaryFormParamDto fields, sent through
 * MediatR for a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

public class UpdateSummaryFormCommand : SummaryFormParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Must be above zero, and UpdateSummaryFormValidator also rejects it when the repository
    /// reports a positive accounting document number.
    /// </summary>
    public long Code
    {
        get;
        set;
    }
}
