/*
 * Loads one sale model by code and attaches its default payment. The repository read runs first. A
 * separate GetSefarooDefaultPaymentQuery, sent through the mediator with the same code, then
 * supplies the payment.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

internal sealed partial class GetSaleModelQueryHandler
                            : IRequestHandler<GetSaleModelQuery, BaseCommandResponse<SaleModelDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;

    public GetSaleModelQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<SaleModelDto>> Handle(GetSaleModelQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.SaleModelRepository.GetAsync(request.Code);
        // Only the first item of the payment query's Data is used. When that list is empty,
        // FirstOrDefault yields null.
        var defaultPayment = (await _mediator.Send(new GetSefarooDefaultPaymentQuery { SaleModelCode = request.Code }))
            .Data.FirstOrDefault();
        // With no payment found, DefaultPayment keeps whatever GetAsync left on it instead of
        // being overwritten with null.
        if (defaultPayment != null)
        {
            result.DefaultPayment = defaultPayment;
        }
        return new BaseCommandResponse<SaleModelDto>
        {
            Data = result,
        };
    }
}
