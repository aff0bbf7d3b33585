/*
 * Computes the footer action result for the reference-document list. It uses the same date, state
 * and selection filters as the paged list query, but no sort or page number. The handler converts
 * the local date bounds and reads the fiscal year from the login token. It passes both, together
 * with ActionFooter from ActionFooterModel, to GetActionAsync and returns that result as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;
public class GetReferenceDocumentActionQuery
    : ActionFooterModel,
      IRequest<BaseCommandResponse<ReferenceDocumentActionDto>>
{
    /// <summary>
    /// Same filter fields as GetAllReferenceDocumentQuery, and the handler converts and forwards
    /// them the same way.
    /// </summary>
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? ConfirmationState { get; set; }

    public string? SelectionCriteria { get; set; }
}

internal sealed class GetReferenceDocumentActionQueryHandler
    : IRequestHandler<GetReferenceDocumentActionQuery, BaseCommandResponse<ReferenceDocumentActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetReferenceDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                                  ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ReferenceDocumentActionDto>>
        Handle(GetReferenceDocumentActionQuery request,
               CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // Unlike GetAllAsync, no Sort or PageNo is passed, so the repository works over the whole
        // filtered set; ActionFooter is the first argument.
        var data = await unitOfWork.ReferenceDocumentRepository.GetActionAsync(request.ActionFooter, fiscalYear, fromDate, toDate,
                                                                                request.ConfirmationState,
                                                                                request.SelectionCriteria,
                                                                                request.Filter);

        return new()
        {
            Data = data
        };
    }
}
