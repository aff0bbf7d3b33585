/*
 * Removes a single detail of a modifier, identified by both the detail code and its modifier's
 * code, through the modifier repository. It answers with true and a translated success message.
 * Unlike the other modifier handlers shown, this handler is public and not sealed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands.ModifierDetail
{
    public class DeleteModifierDetailCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short ModifierDetailCode { get; set; }
        public short ModifierCode { get; set; }
    }

    public class DeleteModifierDetailHandler : IRequestHandler<DeleteModifierDetailCommand, BaseCommandResponse<bool>>
    {
        private ITranslate _translate;
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public DeleteModifierDetailHandler(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
        {
            _translate = translate;
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteModifierDetailCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Argument order matters: the detail code comes first, then the modifier code. Both
            // are short, so swapping them would still compile.
            await unitOfWork.ModifierRepository.DeleteModifierDetailAsync(request.ModifierDetailCode, request.ModifierCode);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message =  _translate.GetValue("جزئیات سفارشی ساز با موفقیت حذف شد"),
            };
        }
    }
}
