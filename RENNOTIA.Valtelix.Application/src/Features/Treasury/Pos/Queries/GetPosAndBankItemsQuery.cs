/*
 * Supplies a paged list of code/name items for a selection list by passing the search text,
 * selected code and page number from PagingComboItemParamDto to
 * PosRepository.GetItemsWithBankAsync and returning its result set as the response data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;

public class GetPosAndBankItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;

internal sealed class GetPosAndBankItemsQueryHandler : IRequestHandler<GetPosAndBankItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPosAndBankItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetPosAndBankItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The handler adds no filtering of its own; search, selection and paging are all left to
        // the repository call.
        var list = await unitOfWork.PosRepository.GetItemsWithBankAsync(request.Search, request.SelectedCode,
            request.PageNo);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = list
        };
    }
}
