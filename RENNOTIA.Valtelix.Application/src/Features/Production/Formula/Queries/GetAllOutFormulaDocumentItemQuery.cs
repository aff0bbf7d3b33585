/*
 * Lists formula document items for the current year taken from the login token. The list can be
 * filtered by optional store, document type and date range. Each item's DocumentDateLocal is
 * filled from DocumentDate before the list is returned.
 */
using System;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllOutFormulaDocumentItemQuery : IRequest<
    BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>> {
    #region Properties

    /// <summary>
    /// All four filters are nullable and passed straight to GetAllOutDocumentItemAsync, which
    /// decides what a null filter means.
    /// </summary>
    public long? StoreCode { get; set; }
    public int? DocumentTypeCode { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }

    #endregion
}

internal sealed class GetAllOutFormulaDocumentItemQueryHandler
    : IRequestHandler<GetAllOutFormulaDocumentItemQuery, BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    #endregion

    #region Constructors

    public GetAllOutFormulaDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                                    ITokenHelper tokenHelper) {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<ResultSet<FormulaDocumentItemDto>>> Handle(
        GetAllOutFormulaDocumentItemQuery request, CancellationToken cancellationToken) {
        var uof = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the token's login info, not from the request, so a caller has no way
        // to ask for another year through this query. CurrentYear is converted with ToShort, given
        // -1 as its argument.
        var yearNo = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var list =
            await uof.FormulaRepository.GetAllOutDocumentItemAsync(yearNo, request.StoreCode,
                                                                   request.DocumentTypeCode,
                                                                   request.FromDate, request.ToDate,
                                                                   null);
        // GetSystemDate fills DocumentDateLocal for every item in the repository's result, which
        // is then returned in place rather than copied.
        foreach (var item in list.Result) item.DocumentDateLocal = item.DocumentDate.GetSystemDate();

        return new BaseCommandResponse<ResultSet<FormulaDocumentItemDto>> {
                                                                              Data = list
                                                                          };
    }

    #endregion
}
