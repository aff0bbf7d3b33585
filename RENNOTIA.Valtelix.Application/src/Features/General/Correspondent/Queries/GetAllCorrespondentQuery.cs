/*
 * Lists correspondents one page at a time. The query carries the inherited filter, sort and page
 * number, plus a mobile-number flag, a selection criteria string and a detailed-account switch.
 * The handler rewrites date references in the filter and sort before passing everything to the
 * repository's GetAllAsync, and the page comes back inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetAllCorrespondentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CorrespondentsDto>>>
    {
        public bool? HasMobileNo { get; set; }
        public string SelectionCriteria { get; set; }
        public bool OnlyLoadDetailedAccount { get; set; }
    }

    internal sealed class GetAllCorrespondentQueryHandler : IRequestHandler<GetAllCorrespondentQuery, BaseCommandResponse<ResultSet<CorrespondentsDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetAllCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<CorrespondentsDto>>> Handle(GetAllCorrespondentQuery request, CancellationToken cancellationToken)
        {
            // Filter and Sort are rewritten in place and must not be null. For example, a Sort of
            // "RegDate desc" becomes "RegDateLocal desc", and the function-wrapped RegDate
            // expression in Filter becomes RegDateLocal.
            request.Filter = request.Filter.Replace("dbo.FarsiDate([RegDate])", "RegDateLocal");
            request.Sort = request.Sort.Replace("RegDate", "RegDateLocal");

            var res = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAllAsync(false, request.HasMobileNo, request.SelectionCriteria, request.Filter, request.Sort, request.PageNo, request.OnlyLoadDetailedAccount);

            return new BaseCommandResponse<ResultSet<CorrespondentsDto>>() { Data = res };
        }
    }
}
