/*
 * Lists treasury document headers for the logged-in user's current year. The repository does the
 * filtering, sorting, paging and field selection. The handler then converts each header's dates to
 * local form and translates its type name. Finally it writes a readable description from those
 * translated parts.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

internal sealed class GetAllTreasuryDocumentQueryHandler : IRequestHandler<GetAllTreasuryDocumentQuery, BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public GetAllTreasuryDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>> Handle(GetAllTreasuryDocumentQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A current year that does not convert to short becomes -1 and is still passed on as the
        // year filter.
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var isAdmin = _tokenHelper.LoginInfo.IsAdminUser;

        var treasuryDocumentRepository = unitOfWork.TreasuryDocumentRepository;
        // Admins pass null as the issuer filter, so the requested IssuerUserCode applies only to
        // other users. OnlyTrs counts as false when unset.
        var result = await treasuryDocumentRepository.GetAllAsync(currentYear, request.OnlyTrs.ToBool(false),
            (!isAdmin ? request.IssuerUserCode : null),
            request.TrsOperationType,
            null,
            request.FromDate,
            request.ToDate,
            null,
            null,
            null,
            request.SubSystem,
            request.SelectedSerials,
            request.Filter, request.Sort, request.PageNo, request.Fields);


        foreach (var item in result.Result)
        {

            item.DateLocal = item.Date?.GetSystemDate();
            item.RegDateLocal = item.RegDate?.GetSystemDate();
            // This must run before the description below, because the description uses the
            // translated type name.
            item.TrsTypeName = _translate.GetValue(item.TrsTypeName);

            // The tracking number and date parts are added only when they are not empty. An empty
            // part still leaves its surrounding spaces in the text.
            item.Description = $"{item.TrsOperationTypeName} {item.TrsTypeName} {_translate.From} {item.From} {_translate.To} {item.To} {(item.TrackingCode.IsNotEmpty() ? _translate.Number + " : " + item.TrackingCode : "")} {(item.TrackingDate.IsNotEmpty() ? _translate.Date + " : " + item.TrackingDate : "")}";
        }

        return new BaseCommandResponse<ResultSet<TreasuryDocumentHeaderDto>>
        {
            Data = result
        };
    }
}
