/*
 * Handles a MediatR request to reset tag counts: the handler gets the current unit of work, has
 * its warehouse handling repository reset by the given code, then returns true with a message that
 * has been passed through the translator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.InventoryTaking.Commands;

/// <summary>
/// Clears the tag tallies of one stock count, identified by its code.
/// </summary>
public class ResetInventoryTakingTagCountCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// The handler passes this short code to the repository unchanged, with no range or existence
    /// check here.
    /// </summary>
    public short InventoryTakingCode { get; set; }
}

internal sealed class ResetInventoryTakingTagCountCommandHandler : IRequestHandler<ResetInventoryTakingTagCountCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public ResetInventoryTakingTagCountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ResetInventoryTakingTagCountCommand request, CancellationToken cancellationToken)
    {
        // The repository performs the reset. This handler only reports success after it returns.
        await _unitOfWorkContext.GetUnitOfWork().WareHouseHandlingRepository.ResetTagCountAsync(request.InventoryTakingCode);

        // Data is always true here; an exception thrown by the reset propagates out of Handle
        // instead of producing a false result.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("حذف شمارش تگ با موفقیت انجام شد")
        };
    }
}
