/*
 * Returns one page of capital document headers filtered by date range, serial range, confirmation
 * state, capitalist, selection criteria, filter and sort. Admin users see every document. For
 * other users the login's user code is passed on to the repository. After the query, each row's
 * date is converted to the system's local date form before the result set is returned.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

internal sealed class GetAllCapitalDocumentHandler : IRequestHandler<GetAllCapitalDocumentQuery, BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITokenHelper _tokenHelper;
    public GetAllCapitalDocumentHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>> Handle(GetAllCapitalDocumentQuery request, CancellationToken cancellationToken)
    {
        // The user-code argument is null for admins and the login's user code otherwise. This is
        // the only input here that does not come from the request.
        var r =await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetAllAsync(request.FromDate, request.ToDate, request.FromSerial, request.ToSerial, request.IsConfirmed, request.CapitalistCode,_tokenHelper.LoginInfo.IsAdminUser ? null : _tokenHelper.LoginInfo.UserCode, request.SelectionCriteria, request.Filter, request.Sort, request.PageNo);
        // The rows are changed in place, so the returned ResultSet carries the filled DateLocal
        // values.
        foreach (var x in r.Result)
        {
            x.DateLocal = x.Date.GetSystemDate();
        }
        var result = new BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>
        {
            Data = r
        };

        return result;
    }
}
