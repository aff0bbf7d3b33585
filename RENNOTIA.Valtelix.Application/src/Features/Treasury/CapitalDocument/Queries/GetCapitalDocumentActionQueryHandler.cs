/*
 * Defines a query that runs a footer action over capital documents and the handler that executes
 * it through the repository. The query adds header filters, such as serial and date ranges,
 * confirmation state and capitalist, to the ActionFooter and Filter values it inherits from
 * ActionFooterModel. The handler passes them to GetAllActionAsync by position and narrows the
 * result to the current user unless that user is an admin. The repository's result is returned
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

/// <summary>
/// Every filter here is nullable, and the handler passes each one on as it is.
/// </summary>
public class GetCapitalDocumentActionQuery : ActionFooterModel,
    IRequest<BaseCommandResponse<CapitalDocumentActionDto>>
{
    public long? FromSerial { get; set; }
    public long? ToSerial { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool? IsConfirmed { get; set; }
    public long? CapitalistCode { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetCapitalDocumentActionHandler
    : IRequestHandler<GetCapitalDocumentActionQuery, BaseCommandResponse<CapitalDocumentActionDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITokenHelper _tokenHelper;
    public GetCapitalDocumentActionHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<CapitalDocumentActionDto>> Handle(GetCapitalDocumentActionQuery request, CancellationToken cancellationToken)
    {
        var repository = _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository;

        // The arguments are positional and must stay in the repository's parameter order, since
        // several of them share a type. FromDate and ToDate could be swapped without any compiler
        // error, for example.
        var sqlResult = await repository.GetAllActionAsync(
            request.ActionFooter,
            request.FromDate,           // FromDate
            request.ToDate,             // ToDate  
            request.FromSerial,           // FromSerial
            request.ToSerial,             // ToSerial
            request.IsConfirmed,        // IsConfirmed
            request.CapitalistCode, // CapitalistCode
            _tokenHelper.LoginInfo.IsAdminUser ? null : _tokenHelper.LoginInfo.UserCode, // Username
            null,                       // SelectionCriteria
            request.Filter              // Filter
        );

        return new BaseCommandResponse<CapitalDocumentActionDto>
        {
            Data = sqlResult
        };
    }
}
