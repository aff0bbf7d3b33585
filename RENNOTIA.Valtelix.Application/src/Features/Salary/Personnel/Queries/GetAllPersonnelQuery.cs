/*
 * Lists personnel one page at a time. The handler rewrites date column names in the request's sort
 * and filter text to their local-date columns and queries the personnel repository with the
 * result. It then translates each row's gender name before returning the page.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries
{
    public class GetAllPersonnelQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PersonnelDto>>>
    {
    }

    internal sealed partial class GetAllPersonnelQueryHandler : IRequestHandler<GetAllPersonnelQuery, BaseCommandResponse<ResultSet<PersonnelDto>>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public GetAllPersonnelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<ResultSet<PersonnelDto>>> Handle(GetAllPersonnelQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Sort and Filter must be non-null, since Replace is called on them directly; a sort
            // of "BirthDate DESC" becomes "BirthDateLocal DESC".
            request.Sort = request.Sort.Replace("RegDate", "RegDateLocal")
                                       .Replace("StartDate", "StartDateLocal")
                                       .Replace("EndDate", "EndDateLocal")
                                       .Replace("BirthDate", "BirthDateLocal");

            // A filter term such as dbo.FarsiDate([EndDate]) = X becomes EndDateLocal = X, so date
            // conditions compare against the local columns.
            request.Filter = request.Filter.Replace("dbo.FarsiDate([RegDate])", "RegDateLocal")
                                           .Replace("dbo.FarsiDate([StartDate])", "StartDateLocal")
                                           .Replace("dbo.FarsiDate([EndDate])", "EndDateLocal")
                                           .Replace("dbo.FarsiDate([BirthDate])", "BirthDateLocal");

            // The rewritten sort and filter also stay on the request object after the call.
            var res = await unitOfWork.PersonnelRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            foreach (var item in res.Result)
            {
                // Gender names are replaced in place with their translations, on the current page
                // only.
                item.GenderName = translate.GetValue(item.GenderName);
            }

            return new BaseCommandResponse<ResultSet<PersonnelDto>>
            {
                Data = res
            };
        }
        #endregion
    }
}
