/*
 * Looks up the value-added tax entries that apply to a product on a given date, optionally
 * narrowed by document type. The repository result is returned as is inside a command response.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;

public class GetValueAddedByProductCodeQuery : IRequest<BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>>
{
    public long? ProductCode { get; set; }
    public long? DocumentTypeCode { get; set; }
    public DateTime? FactorDate { get; set; }
}

internal sealed class GetValueAddedByProductCodeQueryHandler : IRequestHandler<GetValueAddedByProductCodeQuery, BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetValueAddedByProductCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>> Handle(GetValueAddedByProductCodeQuery request, CancellationToken cancellationToken)
    {
        // A missing FactorDate falls back to DateTime.Now, the server's local time when the
        // request is handled. ProductCode and DocumentTypeCode go through as nullable values.
        var model = await _unitOfWorkContext.GetUnitOfWork().ValueAddedTaxRepository.GetProductsAsync(request.FactorDate ?? DateTime.Now, request.DocumentTypeCode, request.ProductCode);
        return new BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>> { Data = model };
    }
}
