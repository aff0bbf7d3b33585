/*
 * Returns one page of cheque books. The handler passes the request's Filter, Sort and PageNo
 * directly to ChequeBookRepository.GetAllAsync and puts the ResultSet of ChequeBookDto rows it
 * returns into the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

public sealed class GetChequeBookListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeBookDto>>>
{
}

internal sealed class GetChequeBookListQueryHandler : IRequestHandler<GetChequeBookListQuery, BaseCommandResponse<ResultSet<ChequeBookDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetChequeBookListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeBookDto>>> Handle(GetChequeBookListQuery request, CancellationToken cancellationToken)
    {
        // The handler maps nothing itself; filtering, sorting and paging are left to the
        // repository call.
        var result = await _unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<ChequeBookDto>> { Data = result };
    }
}
