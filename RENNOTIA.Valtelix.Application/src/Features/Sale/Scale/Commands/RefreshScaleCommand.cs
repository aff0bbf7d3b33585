/*
 * Runs the scale repository's refresh using settings taken from one stored scale. The handler
 * loads the scale by code, then passes its print format, barcode format, weight flag and numeric
 * flag to RefreshAsync. It answers true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    public class RefreshScaleCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// long, like the Code on UpdateScaleCommand, unlike the short codes used for sale models.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed class RefreshScaleCommandHandler
        : IRequestHandler<RefreshScaleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public RefreshScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(RefreshScaleCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // The scale has to be loaded first because RefreshAsync takes its format values rather
            // than the code.
            var scale = await uow.ScaleRepository.GetAsync(request.Code);
            // Only these four values reach RefreshAsync; the scale's code, number, type and IP are
            // not passed on.
            await uow.ScaleRepository.RefreshAsync(scale.PrintFormat, scale.BarcodeFormat, scale.WeightFlag, scale.NumericFlag);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("عملیات انتقال کالا با موفقیت انجام شد")
            };
        }
    }
}
