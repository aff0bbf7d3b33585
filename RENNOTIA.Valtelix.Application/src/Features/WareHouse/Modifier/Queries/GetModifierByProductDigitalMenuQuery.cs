/*
 * Serves a product's modifiers to a digital menu reached by short URL. The handler first resolves
 * the short URL to a database name by sending GetDigitalMenuLinkQuery through the mediator. It
 * then opens a unit of work on that database and asks its modifier repository for the product's
 * modifiers. Any failure to resolve the link ends in an empty list rather than an error.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries
{
    public class GetModifierByProductDigitalMenuQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDto>>>
    {
        public long ProductCode { get; set; }
        /// <summary>
        /// May be null; the handler replaces null with an empty string before the lookup.
        /// </summary>
        public string? ShortUrl { get; set; }
    }

    internal sealed class GetModifierByProductDigitalMenuQueryHandler : IRequestHandler<GetModifierByProductDigitalMenuQuery, BaseCommandResponse<IEnumerable<ModifierDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;

        public GetModifierByProductDigitalMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<IEnumerable<ModifierDto>>> Handle(GetModifierByProductDigitalMenuQuery request, CancellationToken cancellationToken)
        {
            string dbName = await GetDataBaseName(request.ShortUrl ?? "");
            // An empty name means no link was found or the lookup threw; the query then answers
            // with an empty sequence and reads no database.
            if (string.IsNullOrEmpty(dbName))
                return new BaseCommandResponse<IEnumerable<ModifierDto>> { Data = Enumerable.Empty<ModifierDto>() };

            // Create is given the resolved name, so the read goes to the database named by the
            // link rather than the unit of work the other handlers here get from GetUnitOfWork.
            IEnumerable<ModifierDto> Modifiers = await _unitOfWorkContext.Create(dbName, true)
                                                             .ModifierRepository.GetByProductAsync(request.ProductCode);

            BaseCommandResponse<IEnumerable<ModifierDto>> response = new BaseCommandResponse<IEnumerable<ModifierDto>>();
            response.Data = Modifiers;
            return response;
        }

        /// <summary>
        /// Returns the DatabaseName of the first link found for the short URL, or an empty string.
        /// Exceptions from the nested query are caught and dropped. A null Data list is handled by
        /// the null-conditional chain, so a URL with no links yields "".
        /// </summary>
        private async Task<string> GetDataBaseName(string shortUrl)
        {
            List<DigitalMenuLinkDto> dbInfo = new List<DigitalMenuLinkDto>();
            try
            {
                var response = await _mediator.Send(new GetDigitalMenuLinkQuery { ShortUrl = shortUrl });
                dbInfo = response.Data;
            }
            catch { }
            return dbInfo?.FirstOrDefault()?.DatabaseName ?? string.Empty;
        }
    }
}
