/*
 * A MediatR command that updates a summary form. It carries the shared SummaryFormParamDto fields
 * and the form's Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands
{
    public class UpdateSummaryFormCommand : SummaryFormParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
}
