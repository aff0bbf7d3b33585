/*
 * Constructs the partial price-method-for-discount query handler, which answers with
 * PriceMethodForCalDiscountDto, by storing the supplied unit-of-work context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetSelectPriceMethodForCalDiscountQueryHandler : IRequestHandler<GetSelectPriceMethodForCalDiscountQuery, BaseCommandResponse<PriceMethodForCalDiscountDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetSelectPriceMethodForCalDiscountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        // The field has the same name as the parameter, so it must be qualified with this. Without
        // it the parameter would be assigned to itself and the field would stay null.
        this.unitOfWorkContext = unitOfWorkContext;
    }
}
