/*
 * Returns price-list rows, optionally for one product. The handler forwards ProductCode to the
 * repository's GetAllAsync together with three fixed arguments, and it wraps the ResultSet in a
 * response without a message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Price.Queries;

public sealed class GetListPriceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PriceListDto>>>
{
    /// <summary>
    /// Optional. It goes unchanged as the first argument of GetAllAsync.
    /// </summary>
    public long? ProductCode { get; set; }
}

internal class GetListPriceQueryHandler : IRequestHandler<GetListPriceQuery, BaseCommandResponse<ResultSet<PriceListDto>>>
{
    #region --- Fields ---
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    #endregion

    #region --- Constructor(s) ---
    public GetListPriceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    #endregion

    #region --- Implementations (IRequestHandler) ---
    public async Task<BaseCommandResponse<ResultSet<PriceListDto>>> Handle(GetListPriceQuery request, CancellationToken cancellationToken)
    {
        // Only ProductCode comes from the request. The other three arguments are fixed here,
        // whatever paging or filter values the request carries.
        var result = await _unitOfWorkContext.GetUnitOfWork().PriceListRepository.GetAllAsync(request.ProductCode, null, null, -1);
        return new BaseCommandResponse<ResultSet<PriceListDto>>() { Data = result };
    }
    #endregion
}
