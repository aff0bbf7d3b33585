/*
 * Deletes a scale by code through ScaleRepository.DeleteAsync and reports true with a translated
 * message. DeleteScaleValidator checks that the code is positive and that the scale exists; the
 * handler checks neither.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using Domain.Entities.Sale;
    using Responses;
    using MediatR;
    using System;

    public class DeleteScaleCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteScaleCommandHandler : IRequestHandler<DeleteScaleCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        public DeleteScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteScaleCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            await uow.ScaleRepository.DeleteAsync(request.Code);

            // Data is true whenever DeleteAsync returns without throwing; no affected-row count is
            // inspected.
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ترازو با موفقیت حذف شد") };
        }
    }
}
