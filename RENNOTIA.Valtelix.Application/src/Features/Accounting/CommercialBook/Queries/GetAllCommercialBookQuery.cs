/*
 * Lists commercial books page by page. The query carries only inherited filter fields, and the
 * handler passes the date range, State, Filter, Sort and PageNo to the repository's GetAllAsync,
 * then wraps the returned result set in the response.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Queries
{
    /// <summary>
    /// All filter fields come from CommericalBookGetListFilter. The query adds none of its own.
    /// </summary>
    public class GetAllCommercialBookQuery : CommericalBookGetListFilter, IRequest<BaseCommandResponse<ResultSet<CommercialBookDto>>>
    {
        /// <summary>
        /// This constructor only chains to the base filter's constructor, so any default values for
        /// dates, state or paging come from there.
        /// </summary>
        public GetAllCommercialBookQuery() : base()
        { }

    }

    internal sealed class GetAllCommercialBookQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllCommercialBookQuery, BaseCommandResponse<ResultSet<CommercialBookDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<CommercialBookDto>>> Handle(GetAllCommercialBookQuery request, CancellationToken cancellationToken)
        {
            // State 1 lists the confirmed books, 0 the others, none all of them.
            var result = await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.GetAllAsync(
                request.FromDate, request.ToDate, request.State, request.Filter, request.Sort, request.PageNo);

            // The result set is returned unchanged. No message is set, unlike the commercial book
            // command handlers, which attach a translated text.
            return new BaseCommandResponse<ResultSet<CommercialBookDto>> { Data = result };
        }
    }
}
