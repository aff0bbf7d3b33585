/*
 * Declares the query for listing cheque books and its MediatR handler type. The query carries no
 * fields of its own and takes its filtering fields from FilterModel. It is answered with a
 * ChequeBookDto result set. The handler keeps the unit-of-work context that its constructor is
 * given, so it can reach repositories for the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries
{
    public class GetAllChequeBookQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeBookDto>>>
    {
    }

    internal sealed partial class GetAllChequeBookQueryHandler : IRequestHandler<GetAllChequeBookQuery,
        BaseCommandResponse<ResultSet<ChequeBookDto>>>
    {
        /// <summary>
        /// Source of the unit of work; a new one is resolved through GetUnitOfWork when needed.
        /// </summary>
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetAllChequeBookQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
    }
}
