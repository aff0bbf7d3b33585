/*
 * Lists summary forms page by page, limited to the fiscal period stored in the caller's login
 * info. The query inherits filter, sort and page number from FilterModel. The handler gets a unit
 * of work and reads the period bounds from ITokenHelper. It passes the bounds and the paging
 * fields to the summary form repository and wraps the result set unchanged.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries;

public class GetAllSummaryFormQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SummaryFormDto>>>
{
}
internal sealed class GetAllSummaryFormQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) :
    IRequestHandler<GetAllSummaryFormQuery, BaseCommandResponse<ResultSet<SummaryFormDto>>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<ResultSet<SummaryFormDto>>> Handle(GetAllSummaryFormQuery request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A missing start or end bound falls back to DateTime.MinValue instead of throwing, so the
        // repository receives MinValue for whichever bound is null.
        DateTime dateFrom = _tokenHelper.LoginInfo.StartSalMali ?? DateTime.MinValue;
        DateTime dateTo = _tokenHelper.LoginInfo.EndSalMali ?? DateTime.MinValue;

        ResultSet<SummaryFormDto> summaryForms = await unitOfWork.SummaryFormRepository.GetAllAsync(dateFrom, dateTo,
            request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SummaryFormDto>>
        {
            Data = summaryForms
        };
    }
}
