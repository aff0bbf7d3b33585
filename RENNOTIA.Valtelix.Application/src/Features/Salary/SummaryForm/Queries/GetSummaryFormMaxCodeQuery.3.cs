using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries;

public class GetSummaryFormMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
}
