/*
 * Removes one detail from a modifier. The command names both the detail code and its modifier
 * code, and the handler passes the pair to the repository and reports success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands.ModifierDetail;

public class DeleteModifierDetailCommand : IRequest<BaseCommandResponse<bool>>
{
    public short ModifierDetailCode { get; set; }
    public short ModifierCode { get; set; }
}

public class DeleteModifierDetailHandler : IRequestHandler<DeleteModifierDetailCommand, BaseCommandResponse<bool>>
{
    private readonly ITranslate _translate;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public DeleteModifierDetailHandler(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
    {
        _translate = translate;
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteModifierDetailCommand request, CancellationToken cancellationToken)
    {
        // The detail code goes first and the modifier code second. Both are short, so swapping
        // them would still compile. Data is true whenever the call returns without throwing.
        await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.DeleteModifierDetailAsync(request.ModifierDetailCode, request.ModifierCode);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("جزئیات سفارشی ساز با موفقیت حذف شد")
        };
    }
}
