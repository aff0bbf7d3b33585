/*
 * Lists the default summaries of one product for a digital menu addressed by its short URL. The
 * short URL is first resolved to a database name through a separate GetDigitalMenuLinkQuery sent
 * over MediatR. A unit of work created for that database then loads the summaries. When no
 * database name comes back, the response holds an empty list instead.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
public class GetDefaultSummaryByProductDigitalMenuQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
    public long ProductCode { get; set; }
    public string ShortUrl { get; set; }
};
internal sealed class GetDefaultSummaryByProductDigitalMenuQueryHandler : IRequestHandler<GetDefaultSummaryByProductDigitalMenuQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;

    public GetDefaultSummaryByProductDigitalMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetDefaultSummaryByProductDigitalMenuQuery request, CancellationToken cancellationToken)
    {
            // A null ShortUrl is passed on as an empty string.
            string database = await GetDataBaseName(request.ShortUrl ?? "");
            if (string.IsNullOrEmpty(database))
                return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>() { Data = Enumerable.Empty<ShortCodeNameDto>() };
            var data = await _unitOfWorkContext.Create(database, true).DefaultSummaryRepository.GetByProductAsync(request.ProductCode);

            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>()
            {
                Data = data
            };
    }
    /// <summary>
    /// Any exception from the link query is swallowed and leaves dbInfo as the empty list, and a
    /// null Data also ends in an empty string. With several links, only the first one's
    /// DatabaseName is used.
    /// </summary>
    private async Task<string> GetDataBaseName(string shortUrl)
    {
        List<DigitalMenuLinkDto> dbInfo = new();
        try
        {
            var response = await _mediator.Send(new GetDigitalMenuLinkQuery() { ShortUrl = shortUrl });
            dbInfo = response.Data;
        }
        catch
        {
        }
        return dbInfo?.FirstOrDefault()?.DatabaseName ?? "";
    }
}
