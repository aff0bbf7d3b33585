/*
 * Counts unconfirmed documents for the logged-in user's current fiscal year through
 * CommercialBookRepository. The request's date strings and IsMarja flag go to the repository as
 * given.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetUnConfirmedDocCountQuery : IRequest<BaseCommandResponse<int>>
{
    /// <summary>
    /// These are public fields rather than properties, and fromDate and toDate are not converted
    /// with GetSystemDate, unlike the other document queries here.
    /// </summary>
    public string fromDate;
    public bool IsMarja;
    public string toDate;
}

internal sealed class
    GetUnConfirmedDocCountQueryHandler : IRequestHandler<GetUnConfirmedDocCountQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetUnConfirmedDocCountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<int>> Handle(GetUnConfirmedDocCountQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The fiscal year is taken from the login token, not the request, so callers cannot count
        // another year.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var data = await unitOfWork.CommercialBookRepository.GetUnConfirmedDocCountAsync(fiscalYear, request.fromDate,
            request.toDate, request.IsMarja);
        return new()
        {
            Data = data
        };
    }
}
