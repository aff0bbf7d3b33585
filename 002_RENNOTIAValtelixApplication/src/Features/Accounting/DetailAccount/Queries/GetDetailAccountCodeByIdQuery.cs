using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Resolves the code of a detail account from its Id.
/// </summary>
public class GetDetailAccountCodeByIdQuery : IRequest<BaseCommandResponse<long>>
{
    public long Id { get; set; }
}
