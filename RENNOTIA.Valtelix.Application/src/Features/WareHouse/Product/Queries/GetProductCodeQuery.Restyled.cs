using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// کوئری ای برای گرفتن کد کالا با استفاده از شناسه کالا
/// </summary>
public class GetProductCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public string Id { get; set; }
}
/// <summary>
///هندل کننده کوئری گرفتن کد کالا با استفاده از شناسه کالا
/// </summary>
internal sealed class GetProductCodeQueryHandler : IRequestHandler<GetProductCodeQuery, BaseCommandResponse<long>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetProductCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetProductCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Only the part before the first dash is looked up, so "1200-3" is looked up as "1200".
        // The request's Id is overwritten with the trimmed value.
        if (request.Id.Contains("-"))
            request.Id = request.Id.Split("-")[0];

        var result = await unitOfWork.ProductRepository.GetProductCodeAsync(request.Id);

        return new()
        {
            Data = result
        };

    }
}
