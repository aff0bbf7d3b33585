/*
 * Returns the accounting article turnover of one correspondent for the current fiscal year. The
 * handler resolves the correspondent's detail account code and combines it with the caller's date
 * range, subsidiary codes and settlement filter. It returns the result of GetArticleTurnoverQuery
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;

public class GetCorrespondentTurnoverQuery : IRequest<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
{
    public long Code { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public IEnumerable<long>? SubsidiaryAccountCodes { get; set; }
    public bool? IsSettled { get; set; }

}

internal sealed class GetCorrespondentTurnoverQueryHandler : IRequestHandler<GetCorrespondentTurnoverQuery, BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private ITokenHelper _tokenHelper;

    public GetCorrespondentTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>> Handle(GetCorrespondentTurnoverQuery request, CancellationToken cancellationToken)
    {
        // Because of ?., if GetAsync returns null the query gets a null DetailAccountCode instead
        // of throwing.
        var correspondent= await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code);
        // The same login-info year sets both FromFiscalYear and ToFiscalYear, so the query asks
        // for a single fiscal year whatever FromDate and ToDate are.
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var query = new GetArticleTurnoverQuery
        {
            SubsidiaryAccountCodes = request.SubsidiaryAccountCodes,
            DetailAccountCode = correspondent?.DetailAccountCode,
            FromDate = request.FromDate,
            ToDate = request.ToDate,
            FromFiscalYear = currentYear,
            ToFiscalYear = currentYear,
            IsSettled = request.IsSettled
        };

        // The inner query's response type matches this handler's, so it is returned as is.
        return await _mediator.Send(query, cancellationToken);
    }
}
