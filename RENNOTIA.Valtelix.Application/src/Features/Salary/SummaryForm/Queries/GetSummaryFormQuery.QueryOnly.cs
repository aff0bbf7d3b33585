/*
 * Requests the detail of a single summary form, chosen by its Code, through MediatR.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries
{
    public class GetSummaryFormQuery : IRequest<BaseCommandResponse<SummaryFormDetailDto>>
    {
        public long Code { get; set; }
    }
}
