/*
 * Lists a product's modifiers for a digital menu reached by short URL. The handler first resolves
 * the short URL to a database name by sending GetDigitalMenuLinkQuery through the mediator, then
 * opens a unit of work on that database and reads the modifiers for the product there. If no
 * database name is found, it returns an empty list instead of failing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetModifierByProductDigitalMenuQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDto>>>
{
    public long ProductCode { get; set; }
    public string? ShortUrl { get; set; }
}

internal sealed class
    GetModifierByProductDigitalMenuQueryHandler : IRequestHandler<GetModifierByProductDigitalMenuQuery,
        BaseCommandResponse<IEnumerable<ModifierDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;


    public GetModifierByProductDigitalMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }


    public async Task<BaseCommandResponse<IEnumerable<ModifierDto>>> Handle(
        GetModifierByProductDigitalMenuQuery request,
        CancellationToken cancellationToken)
    {
        // A null short URL is turned into an empty string before the lookup.
        var databaseName = await GetDataBaseName(request.ShortUrl ?? "");
        if (string.IsNullOrEmpty(databaseName))
            return new BaseCommandResponse<IEnumerable<ModifierDto>>
            {
                Data = Enumerable.Empty<ModifierDto>()
            };
        // Unlike GetModifierByProductQuery, this opens a unit of work for the resolved database
        // instead of using the current one.
        var data = await _unitOfWorkContext.Create(databaseName, true).ModifierRepository.GetByProductAsync(
            request.ProductCode);

        return new BaseCommandResponse<IEnumerable<ModifierDto>>
        {
            Data = data
        };
    }

    /// <summary>
    /// Returns the DatabaseName of the first link found, or an empty string when the lookup throws,
    /// returns null data, returns no links, or the first link has a null name; the caught exception
    /// is discarded.
    /// </summary>
    private async Task<string> GetDataBaseName(string shortUrl)
    {
        var dbInfo = new List<DTOs.Restaurant.DigitalMenu.DigitalMenuLinkDto>();

        try
        {
            var info = await _mediator.Send(new GetDigitalMenuLinkQuery
            {
                ShortUrl = shortUrl
            });
            dbInfo = info.Data;
        }
        catch
        {
            // ignored
        }

        return dbInfo?.FirstOrDefault()?.DatabaseName ?? string.Empty;
    }
}
