/*
 * Answers a lookup for a single cheque book. Handle reads the code from the query, fetches the
 * record through the current unit of work's cheque book repository, and wraps it as Data in a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

internal sealed partial class GetChequeBookQueryHandler : IRequestHandler<GetChequeBookQuery,
    BaseCommandResponse<ChequeBookDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public async Task<BaseCommandResponse<ChequeBookDto>> Handle(GetChequeBookQuery request, CancellationToken cancellationToken)
    {
        // No null check or error flag is set, so whatever GetAsync returns for an unknown code is
        // passed on as Data unchanged.
        var item = await unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAsync(request.Code);
        return new BaseCommandResponse<ChequeBookDto>
        {
            Data = item
        };
    }
}
