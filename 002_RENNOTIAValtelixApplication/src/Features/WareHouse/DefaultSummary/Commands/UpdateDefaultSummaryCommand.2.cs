using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;

using static RENNOTIA.Valtelix.Domain.Constants.CodeConstants;

/// <summary>
/// Renames an existing default summary identified by Code.
/// </summary>
public class UpdateDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
}

internal sealed partial class UpdateDefaultSummaryCommandHandler : IRequestHandler<UpdateDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    
    public UpdateDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
}
