/*
 * Returns one page of capital document headers. The page is filtered by date range, serial range,
 * confirmation state, capitalist, selection criteria, filter and sort. Users who are not admins
 * only see documents tied to their own user code. Each header's DateLocal is filled from its Date
 * before the page is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

internal sealed class GetAllCapitalDocumentHandler
    : IRequestHandler<GetAllCapitalDocumentQuery, BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>>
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
        var repository = _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository;

        // Admins pass null as the user filter and so see every user's documents. Everyone else is
        // limited to their own UserCode.
        var dataResult = await repository.GetAllAsync(request.FromDate, request.ToDate, request.FromSerial, request.ToSerial,
            request.IsConfirmed, request.CapitalistCode,
            _tokenHelper.LoginInfo.IsAdminUser ? null : _tokenHelper.LoginInfo.UserCode, request.SelectionCriteria,
            request.Filter, request.Sort, request.PageNo);

        // DateLocal is computed in the handler with GetSystemDate and is not read from the
        // repository.
        foreach (var item in dataResult.Result)
            item.DateLocal = item.Date.GetSystemDate();

        return new BaseCommandResponse<ResultSet<CapitalDocumentHeaderDto>>
        {
            Data = dataResult
        };
    }
}
