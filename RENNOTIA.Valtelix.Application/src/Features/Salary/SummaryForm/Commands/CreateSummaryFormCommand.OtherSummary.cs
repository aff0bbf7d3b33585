/*
 * Wraps the fields of SummaryFormParamDto as a MediatR request whose reply carries a long in
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

public class CreateSummaryFormCommand : SummaryFormParamDto, IRequest<BaseCommandResponse<long>>
{
}
