using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;

using static RENNOTIA.Valtelix.Domain.Constants.CodeConstants;

/// <summary>
/// Replaces the whole set of products linked to one default summary with ProductCodes and also sets
/// its IsGeneral flag.
/// </summary>
public class AssignProductToDefaultSummaryCommand:IRequest<BaseCommandResponse<bool>>
{
    public bool IsGeneral { get; set; }
    public short DefaultSummaryCode { get; set; }
    /// <summary>
    /// The full desired set rather than a delta: any linked product missing from this list is
    /// unlinked, so an empty list unlinks every product.
    /// </summary>
    public List<long> ProductCodes { get; set; } = new ();
}

internal sealed partial class AssignProductToDefaultSummaryCommandHandler:
    IRequestHandler<AssignProductToDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    public AssignProductToDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
}
