/*
 * Answers a parameterless tax-payer control query by building a response and returning it with an
 * empty data list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Queries;

public class TaxPayersControlQuery : IRequest<BaseCommandResponse<List<string>>>
{

}

public sealed class TaxPayersControlQueryHandler : IRequestHandler<TaxPayersControlQuery, BaseCommandResponse<List<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public TaxPayersControlQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<List<string>>> Handle(TaxPayersControlQuery request, CancellationToken cancellationToken)
    {
        var result = new BaseCommandResponse<List<string>>();
        // If LoginInfo is null, this property access throws NullReferenceException before any
        // response is returned.
        var year = _tokenHelper.LoginInfo.CurrentYear;
        // Data is set to an empty collection, so callers receive an empty list rather than null.
        result.Data = [];
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        return result;
    }
}
