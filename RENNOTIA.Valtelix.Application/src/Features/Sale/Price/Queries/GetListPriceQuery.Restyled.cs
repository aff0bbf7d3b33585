/*
 * Reads the price list through the repository, optionally narrowed to one product, and returns the
 * resulting set without a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Price.Queries;

public sealed class GetListPriceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PriceListDto>>>
{
    public long? ProductCode { get; set; }
}

internal class GetListPriceQueryHandler : IRequestHandler<GetListPriceQuery, BaseCommandResponse<ResultSet<PriceListDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public GetListPriceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<PriceListDto>>> Handle(GetListPriceQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Only ProductCode comes from the request. The other three arguments are fixed at null,
        // null and -1, so paging or filter values inherited from FilterModel do not reach the
        // repository in this call. A null ProductCode is passed through as it is.
        var result = await unitOfWork.PriceListRepository.GetAllAsync(request.ProductCode, null, null, -1);

        return new BaseCommandResponse<ResultSet<PriceListDto>>
        {
            Data = result,
        };
    }
}
