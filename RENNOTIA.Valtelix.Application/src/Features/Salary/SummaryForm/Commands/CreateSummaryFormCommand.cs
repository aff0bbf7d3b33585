/*
 * A MediatR request built from the summary form parameter DTO, answered with a BaseCommandResponse
 * carrying a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

public class CreateSummaryFormCommand : SummaryFormParamDto, IRequest<BaseCommandResponse<long>>
{
    
}
