using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    /// <summary>
    /// Same lookup as the digital menu version, but against the current context's database.
    /// </summary>
    public class GetDefaultSummaryByProductQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        public long ProductCode { get; set; }
    }


}
