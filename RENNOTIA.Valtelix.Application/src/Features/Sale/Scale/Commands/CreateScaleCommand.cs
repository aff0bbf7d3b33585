/*
 * Creates a scale. The handler builds a Scale domain entity from the command's ScaleCommandDto
 * fields, inserts it through the unit of work's ScaleRepository, and returns the entity's Code
 * with a translated message. CreateScaleValidator applies the shared ScaleValidator rules to the
 * same command type.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands
{
    using DTOs.Sale.Scale;
    using Responses;
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using Domain.Entities.Sale;
    using MediatR;
    using Entity = Domain.Entities.Sale.Scale;

    public class CreateScaleCommand : ScaleCommandDto, IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class CreateScaleCommandHandler : IRequestHandler<CreateScaleCommand, BaseCommandResponse<long>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        public CreateScaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<long>> Handle(CreateScaleCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // The argument order must match the Entity constructor. All eight values come from
            // ScaleCommandDto, and no Code is passed, unlike the update path.
            Entity entity = new Entity(request.Name, request.Number, request.Type, request.Ip,
                request.WeightFlag, request.NumericFlag, request.PrintFormat, request.BarcodeFormat);
            await uow.ScaleRepository.InsertAsync(entity);

            // Code is read only after InsertAsync completes, so the returned value depends on the
            // insert having set it on the entity.
            return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("ترازو با موفقیت ثبت شد") };
        }
    }
}
