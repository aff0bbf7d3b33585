/*
 * Serves a filtered, sorted, paged list of sale model headers for the caller's active module. The
 * module is taken from the login information in ITokenHelper, not from the request. All other
 * query values are forwarded to the repository unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

internal sealed partial class GetAllSaleModelQueryHandler
                            : IRequestHandler<GetAllSaleModelQuery, BaseCommandResponse<ResultSet<SaleModelHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllSaleModelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<SaleModelHeaderDto>>> Handle(GetAllSaleModelQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // ActiveModule is read from the current login on every call, so the same filter and page
        // can give different lists to users working in different modules.
        var module = _tokenHelper.LoginInfo.ActiveModule;
        // Filter, Sort and PageNo pass through untouched, so defaults and page size are whatever
        // GetAllAsync applies.
        var resultSet = await unitOfWork.SaleModelRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo, module);

        return new BaseCommandResponse<ResultSet<SaleModelHeaderDto>>
        {
            Data = resultSet,
        };
    }
}
