/*
 * Fetches a correspondent's account turnover. It resolves the correspondent's detail account code,
 * forwards the request's filters to GetArticleTurnoverQuery through MediatR, and returns that
 * response unchanged. Both ends of the fiscal-year range are set to the login's current year,
 * alongside the caller's FromDate and ToDate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentTurnoverQuery : IRequest<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
    {
        public long Code { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Passed on as given; null and empty are not treated specially here.
        /// </summary>
        public IEnumerable<long> SubsidiaryAccountCodes { get; set; }
        public bool? IsSettled { get; set; }
    }

    internal sealed class GetCorrespondentTurnoverQueryHandler : IRequestHandler<GetCorrespondentTurnoverQuery, BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;

        public GetCorrespondentTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>> Handle(GetCorrespondentTurnoverQuery request, CancellationToken cancellationToken)
        {
            // The ?. below means a correspondent that is not found sends a null DetailAccountCode
            // onward instead of failing here.
            var correspondentDto = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code, false);
            // Converted once with ToShort and used for both FromFiscalYear and ToFiscalYear.
            var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            return await _mediator.Send(new GetArticleTurnoverQuery()
            {
                SubsidiaryAccountCodes = request.SubsidiaryAccountCodes,
                DetailAccountCode = correspondentDto?.DetailAccountCode,

                FromDate = request.FromDate,
                ToDate = request.ToDate,

                FromFiscalYear = currentYear,
                ToFiscalYear = currentYear,

                IsSettled = request.IsSettled

            }, cancellationToken);
        }
    }
}
