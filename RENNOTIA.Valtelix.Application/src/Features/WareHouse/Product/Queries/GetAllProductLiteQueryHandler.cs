/*
 * Fetches a page of lightweight product rows for a group, with filter, sort and page number taken
 * from the request. Before returning, it normalizes the tracking-state field on each row so
 * callers always see text in it.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

internal sealed class GetAllProductLiteQueryHandler : IRequestHandler<GetAllProductLiteQuery, BaseCommandResponse<ResultSet<ProductLiteDto>>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetAllProductLiteQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
    _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ProductLiteDto>>> Handle(GetAllProductLiteQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetAllLiteAsync(request.GroupCode, request.Filter, request.Sort, request.PageNo);
        foreach (var item in result.Result)
        {
            // A TrackingStates value that IsEmpty reports as empty becomes "0". The rows are
            // changed in place inside the repository's result set, so the returned ResultSet
            // carries the patched values.
            if (item.TrackingStates.IsEmpty())
                item.TrackingStates = "0";
        }
        return new()
        {
            Data = result
        };
    }
}
