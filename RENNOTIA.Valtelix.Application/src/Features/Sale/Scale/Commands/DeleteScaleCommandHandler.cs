/*
 * Deletes a scale by code through ScaleRepository and answers true with a translated message once
 * DeleteAsync completes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    internal sealed class DeleteScaleCommandHandler
        : IRequestHandler<DeleteScaleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteScaleCommand request, CancellationToken cancellationToken)
        {
            // The unit of work is fetched and used inline. If DeleteAsync throws, the exception
            // propagates and no response is returned.
            await _unitOfWorkContext.GetUnitOfWork().ScaleRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("ترازو با موفقیت حذف شد")
            };
        }
    }
}
