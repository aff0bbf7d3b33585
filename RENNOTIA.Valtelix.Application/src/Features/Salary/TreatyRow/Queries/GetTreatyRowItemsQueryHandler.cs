/*
 * Serves a GetTreatyRowItemsQuery by fetching code and name pairs from the TreatyRow repository of
 * the current unit of work. It uses the request's Search text and SelectedCode, then returns the
 * set as the Data of a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries
{

    internal sealed partial class GetTreatyRowItemsQueryHandler : IRequestHandler<GetTreatyRowItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        /// <summary>
        /// The constructor sets this once, and Handle asks it for a unit of work on every call.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext;

        public GetTreatyRowItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetTreatyRowItemsQuery request, CancellationToken cancellationToken)
        {
            // Both values are passed through unchanged, and the handler does no filtering of its
            // own.
            var data = await unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.GetItemsAsync(request.Search, request.SelectedCode);

            // Data is the only member set, so the rest of the response stays at its defaults.
            return new BaseCommandResponse<ResultSet<CodeNameModel>>
            {
                Data = data
            };
        }
    }
}
