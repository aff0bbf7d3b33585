/*
 * Counts unconfirmed documents through CommercialBookRepository.GetUnConfirmedDocCountAsync for
 * the logged-in user's current fiscal year. The request's date strings and IsMarja flag are passed
 * along.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetUnConfirmedDocCountQuery : IRequest<BaseCommandResponse<int>>
{
    #region Fields

    /// <summary>
    /// These are public fields rather than properties; the dates stay strings and are handed to the
    /// repository without conversion.
    /// </summary>
    public string fromDate;
    public string toDate;
    public bool IsMarja;

    #endregion
}

internal sealed class GetUnConfirmedDocCountQueryHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITokenHelper tokenHelper)
    : IRequestHandler<GetUnConfirmedDocCountQuery, BaseCommandResponse<int>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _TokenHelper = tokenHelper;

    #endregion

    #region Methods
    public async Task<BaseCommandResponse<int>> Handle(GetUnConfirmedDocCountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();

        // The fiscal year comes from the login and is converted with ToShort(-1), so the request
        // cannot choose another year.
        var fiscalYear = _TokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var result = await unitOfWork.CommercialBookRepository.GetUnConfirmedDocCountAsync(fiscalYear, request.fromDate, request.toDate, request.IsMarja);

        return new BaseCommandResponse<int> { Data = result };
    }
    #endregion
}
