/*
 * Lists products that reached their order-count alarm for the logged-in user's current fiscal
 * year. The query carries no parameters. The year comes from the login token, so results depend on
 * who is calling, not on anything in the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
public class GetAllProductReachedOrderCountAlarmQuery : IRequest<BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>>
{
    
}

internal sealed class GetAllProductReachedOrderCountAlarmQueryHandler : IRequestHandler<GetAllProductReachedOrderCountAlarmQuery, BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllProductReachedOrderCountAlarmQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductReachedOrderCountAlarmDto>>> Handle(GetAllProductReachedOrderCountAlarmQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The token's CurrentYear is narrowed to short with ToShort because the repository method
        // takes a short year.
        short currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // Only the year is passed, so any further selection of which products qualify happens
        // inside the repository.
        var result = await unitOfWork.ProductRepository.GetAllProductReachedOrderCountAlarm(currentYear);

        return new()
        {
            Data = result
        };
    }
}
