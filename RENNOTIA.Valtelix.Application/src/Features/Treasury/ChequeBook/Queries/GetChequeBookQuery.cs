/*
 * Carries the code of one cheque book, and the handler's constructor stores the unit-of-work
 * context from which Handle later gets the repository to fetch that book.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries
{
    /// <summary>
    /// Fetches one cheque book by code.
    /// </summary>
    public class GetChequeBookQuery : IRequest<BaseCommandResponse<ChequeBookDto>>
    {
        /// <summary>
        /// Only this code is sent to the repository; the query has no other filter.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed partial class GetChequeBookQueryHandler : IRequestHandler<GetChequeBookQuery,
        BaseCommandResponse<ChequeBookDto>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetChequeBookQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
    }
}
