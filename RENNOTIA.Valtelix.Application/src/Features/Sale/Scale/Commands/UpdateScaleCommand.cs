/*
 * Updates a scale by building a fresh Scale entity from the request and handing it to UpdateAsync.
 * UpdateScaleCommand inherits the scale fields from ScaleCommandDto and adds Code, which goes last
 * in the constructor call. The handler answers true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    /// <summary>
    /// Fields come from ScaleCommandDto, so a field added there reaches this command automatically
    /// but still has to be passed to the constructor in the handler.
    /// </summary>
    public class UpdateScaleCommand : ScaleCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class UpdateScaleCommandHandler : IRequestHandler<UpdateScaleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateScaleCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The entity is built from the request, not loaded from storage, so a field the caller
            // leaves unset carries its default into the entity. The constructor is positional and
            // Code is its last argument, so new parameters must keep that order.
            var model = new Domain.Entities.Sale.Scale(request.Name, request.Number, request.Type, request.Ip, request.WeightFlag, request.NumericFlag, request.PrintFormat, request.BarcodeFormat, request.Code);
            await unitOfWork.ScaleRepository.UpdateAsync(model);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("ترازو با موفقیت ویرایش شد")
            };
        }
    }
}
