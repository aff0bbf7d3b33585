/*
 * Returns one page of summary forms limited to the logged-in user's StartSalMali and EndSalMali
 * range. The query takes filter, sort and page number from FilterModel. The handler reads the two
 * dates from the token's login info and passes them, with those three values, to the summary form
 * repository. It wraps the result set in a response that has no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Kernel.Extensions;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries
{
    public class GetAllSummaryFormQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SummaryFormDto>>>
    {
    }

    internal sealed class GetAllSummaryFormQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) : IRequestHandler<GetAllSummaryFormQuery, BaseCommandResponse<ResultSet<SummaryFormDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<SummaryFormDto>>> Handle(GetAllSummaryFormQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            DateTime startSalMali, endSalMali;
            // If either date is missing, DateTime.MinValue is used instead of failing, and the
            // repository receives MinValue as that bound.
            startSalMali = tokenHelper.LoginInfo.StartSalMali ?? DateTime.MinValue;
            endSalMali = tokenHelper.LoginInfo.EndSalMali ?? DateTime.MinValue;
            var queryResult = await unitOfWork.SummaryFormRepository.GetAllAsync(startSalMali, endSalMali, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<SummaryFormDto>>() { Data = queryResult };
        }
    }
}
