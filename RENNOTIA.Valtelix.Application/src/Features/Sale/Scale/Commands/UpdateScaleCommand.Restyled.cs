/*
 * Updates a scale by building a new Scale entity from the command's fields plus its Code, passing
 * it to ScaleRepository.UpdateAsync, and returning true with a translated message.
 * UpdateScaleValidator requires a positive Code and also applies the shared ScaleValidator rules.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    using DTOs.Sale.Scale;
    using Responses;
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using MediatR;
    using System;
    using Entity = Domain.Entities.Sale.Scale;

    public class UpdateScaleCommand : ScaleCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class UpdateScaleCommandHandler : IRequestHandler<UpdateScaleCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        public UpdateScaleCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateScaleCommand request, CancellationToken cancellationToken)
        {

            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Uses the same argument order as creation, with Code appended as the ninth argument
            // to identify which scale the update targets.
            Entity entity = new Entity(request.Name, request.Number, request.Type, request.Ip,
                request.WeightFlag, request.NumericFlag, request.PrintFormat, request.BarcodeFormat, request.Code);
            await uow.ScaleRepository.UpdateAsync(entity);

            // Data is true once UpdateAsync returns without throwing.
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ترازو با موفقیت ویرایش شد") };
        }
    }
}
