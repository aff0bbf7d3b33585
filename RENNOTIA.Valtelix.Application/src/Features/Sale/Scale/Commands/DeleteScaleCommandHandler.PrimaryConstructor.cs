/*
 * Handles DeleteScaleCommand by asking the unit of work's scale repository to delete by Code, then
 * replies true with a translated message.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;
internal sealed class DeleteScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteScaleCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private ITranslate _translate = translate;
    public async Task<BaseCommandResponse<bool>> Handle(DeleteScaleCommand request, CancellationToken cancellationToken)
    {
        // There is no existence check here. DeleteScaleValidator rejects codes of zero or below
        // and codes with no stored scale.
        await _unitOfWorkContext.GetUnitOfWork().ScaleRepository.DeleteAsync(request.Code);

        // Data is true whenever DeleteAsync completes without throwing.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("ترازو با موفقیت حذف شد") };
    }
}
