/*
 * Fills a value-added tax picker. The repository returns items matching the search text and
 * selected code, and the handler puts one extra translated entry with code 1 at the top of the
 * list.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;

public class GetValueAddedItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetValueAddedItemsQueryHandler : IRequestHandler<GetValueAddedItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public GetValueAddedItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetValueAddedItemsQuery request, CancellationToken cancellationToken)
    {
        var model = await _unitOfWorkContext.GetUnitOfWork().ValueAddedTaxRepository.GetItemsAsync(request.Search, request.SelectedCode);
        // Prepend places the entry first and ToList writes the result back into the result set.
        // The entry is added whatever the search text is, and a null Result would make Prepend
        // throw ArgumentNullException.
        model.Result = model.Result.Prepend(new CodeNameModel() { Code = 1L, Name = _translate.GetValue("فاقد ارزش افزوده") }).ToList();
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = model };
    }
}
