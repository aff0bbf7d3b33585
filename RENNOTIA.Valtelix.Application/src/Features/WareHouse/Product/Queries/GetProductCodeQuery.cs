/*
 * Resolves a product's numeric code from its string id and returns the long code in a
 * BaseCommandResponse. A hyphenated id is first cut down to its first segment.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;

using RENNOTIA.Valtelix.Domain;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public string Id { get; set; }
}

internal sealed class GetProductCodeQueryHandler : IRequestHandler<GetProductCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProductCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<long>> Handle(GetProductCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Only the text before the first hyphen is looked up, so "1205-3" and "1205-7" both query
        // "1205". The trimmed id also replaces request.Id.
        if (request.Id.Contains("-"))
        {
            request.Id = request.Id.Split("-")[0];
        }
        var src = await unitOfWork.ProductRepository.GetProductCodeAsync(request.Id);
        return new BaseCommandResponse<long> { Data = src };
    }
}
