/*
 * Lists the default summaries linked to one product for a digital menu reached by its short URL.
 * It first sends a digital menu link query through the mediator to find which database the short
 * URL belongs to. It then opens a unit of work on that database and asks its default summary
 * repository for the product's summaries. If no database name is found, it returns an empty list
 * instead of querying.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    public class GetDefaultSummaryByProductDigitalMenuQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        public long ProductCode { get; set; }
        public string? ShortUrl { get; set; }
    }

    internal sealed class GetDefaultSummaryByProductDigitalMenuQueryHandler : IRequestHandler<GetDefaultSummaryByProductDigitalMenuQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private IMediator mediator;


        public GetDefaultSummaryByProductDigitalMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext,IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            this.mediator = mediator;
        }


        public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetDefaultSummaryByProductDigitalMenuQuery request
            , CancellationToken cancellationToken)
        {
            // A null short URL is sent as an empty string, so the link query always receives a
            // non-null value.
            string database = await GetDataBaseName(request.ShortUrl??"");
            // An empty name covers three cases: no link was found, the link has no database name,
            // or the link query threw. In each case the response holds an empty sequence rather
            // than null.
            if (string.IsNullOrEmpty(database))
                return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>() { Data = Enumerable.Empty<ShortCodeNameDto>() };
            // The repository comes from a unit of work created for the resolved database, not from
            // the default one used by the other default summary queries.
            var data = await _unitOfWorkContext.Create(database, true).DefaultSummaryRepository.GetByProductAsync(request.ProductCode);
            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>() { Data = data };
        }


        /// <summary>
        /// Resolves the database name from the first link the query returns. Any later links are
        /// ignored.
        /// </summary>
        private async Task<string> GetDataBaseName(string shortUrl)
        {
            List<DigitalMenuLinkDto> dbInfo = new List<DigitalMenuLinkDto>();
            // Any exception from the link query is caught and dropped, leaving the empty list. The
            // caller then sees an empty name.
            try
            {
               var result = await mediator.Send(new GetDigitalMenuLinkQuery() { ShortUrl= shortUrl });
                dbInfo = result.Data;
            }
            catch
            {

            }

            // With no link found the name is empty.
            return dbInfo?.FirstOrDefault()?.DatabaseName ?? "";
        }
    }


}
