/*
 * Returns the price list type items from the repository, wrapped in a response that sets only
 * Data; nothing in the request is read.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PriceListType.Queries;

internal sealed partial class GetPriceListTypeItemsQueryHandler : IRequestHandler<GetPriceListTypeItemsQuery, BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>
{
    #region Fields


    #endregion

    public async Task<BaseCommandResponse<ResultSet<PriceListTypeItemDto>>> Handle(GetPriceListTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // GetItemsAsync is called with no arguments, so neither the request nor the cancellation
        // token reaches the repository.
        var result = await unitOfWorkContext.GetUnitOfWork().PriceListTypeRepository.GetItemsAsync();

        return new BaseCommandResponse<ResultSet<PriceListTypeItemDto>> { Data = result };
    }
}
