/*
 * A MediatR request that names one summary form by Code and gets a bool response.
 * DeleteSummaryFormAccDocumentValidator accepts it only when Code is positive and the form has an
 * accounting document number.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

public class DeleteSummaryFormAccDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code
    {
        get;
        set;
    }
}
