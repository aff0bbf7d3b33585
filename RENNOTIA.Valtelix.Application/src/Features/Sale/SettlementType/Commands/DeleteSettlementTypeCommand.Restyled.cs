/*
 * Deletes a settlement type by its Code through the current unit of work's repository. It returns
 * true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;

public class DeleteSettlementTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteSettlementTypeCommandHandler : IRequestHandler<DeleteSettlementTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteSettlementTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSettlementTypeCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.DeleteAsync(request.Code);
        // Data is set to true whenever DeleteAsync returns without throwing; nothing here checks
        // whether a row with that Code existed.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("نوع تسویه با موفقیت حذف شد") };
    }
}
