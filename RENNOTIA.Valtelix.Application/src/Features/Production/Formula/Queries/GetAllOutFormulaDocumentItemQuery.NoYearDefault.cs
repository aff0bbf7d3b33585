/*
 * Lists the document items of outgoing formula documents for the logged-in user's current fiscal
 * year, filtered by optional store, document type and date range. Before wrapping the set in a
 * BaseCommandResponse, it fills a display date on each row. The fiscal year comes from the token's
 * login info, not from the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllOutFormulaDocumentItemQuery : IRequest<BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>>
{
    /// <summary>
    /// All four filters are nullable and are forwarded as given; the handler adds no default for a
    /// null value, so an empty request leaves every filter unset.
    /// </summary>
    public long? StoreCode { get; set; }
    public int? DocumentTypeCode { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
}

internal sealed class GetAllOutFormulaDocumentItemQueryHandler : IRequestHandler<GetAllOutFormulaDocumentItemQuery, BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetAllOutFormulaDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>> Handle(GetAllOutFormulaDocumentItemQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var result = await unitOfWork.FormulaRepository.GetAllOutDocumentItemAsync(fiscalYear, request.StoreCode, request.DocumentTypeCode, request.FromDate, request.ToDate, null);

        foreach (var item in result.Result)
        {
            // Set in place from the row's DocumentDate through GetSystemDate, so each returned row
            // carries both DocumentDate and its display form.
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
        }

        var response = new BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>
        {
            Data = result
        };

        return response;
    }
}
