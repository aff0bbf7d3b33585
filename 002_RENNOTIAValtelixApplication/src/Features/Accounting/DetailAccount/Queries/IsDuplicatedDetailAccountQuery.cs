using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
public class IsDuplicatedDetailAccountQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Name { get; set; }
    /// <summary>
    /// Nullable, so the query can be sent with a name alone.
    /// </summary>
    public long? Code { get; set; }
}
