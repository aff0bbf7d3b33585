/*
 * Re-sends scale settings. The handler loads the scale by code, then calls
 * ScaleRepository.RefreshAsync with that scale's print format, barcode format, weight flag and
 * numeric flag, and reports success with a translated message.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using Responses;
    using MediatR;

    public class RefreshScaleCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class RefreshScaleCommandHandler : IRequestHandler<RefreshScaleCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        public RefreshScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(RefreshScaleCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // The load must finish before the refresh, because the refresh takes its four
            // arguments from the stored scale rather than from the request.
            var entity = await uow.ScaleRepository.GetAsync(request.Code);
            // The scale's code is not passed, so RefreshAsync receives only the format and flag
            // values.
            await uow.ScaleRepository.RefreshAsync(entity.PrintFormat, entity.BarcodeFormat, entity.WeightFlag, entity.NumericFlag);

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("عملیات انتقال کالا با موفقیت انجام شد") };
        }
    }
}
