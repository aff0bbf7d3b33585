/*
 * A MediatR request that names one summary form by Code and expects a bool response.
 * DeleteSummaryFormValidator rejects it when Code is not positive or a document number exists.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

public class DeleteSummaryFormCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code
    {
        get;
        set;
    }
}
