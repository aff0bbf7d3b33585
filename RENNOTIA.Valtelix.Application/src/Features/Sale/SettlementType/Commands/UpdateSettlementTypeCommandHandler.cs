/*
 * Updates a settlement type. The validator requires a non-empty Code and includes
 * SettlementTypeCommandValidator. The handler builds a SettlementType entity from Name,
 * TaxEquivalentCode, Summary and Code, passes it to SettlementTypeRepository.UpdateAsync, and
 * returns true with a translated message. Both classes take the unit of work context and
 * ITranslate.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands
{
    using Contracts.IHelpers;
    using Contracts.IRepositories;
    using DTOs.Sale.SettlementType;
    using Responses;
    using Domain.Entities.Sale;
    using FluentValidation;
    using MediatR;
    using Entity = Domain.Entities.Sale.SettlementType;

    public sealed class UpdateSettlementTypeCommandValidator : AbstractValidator<UpdateSettlementTypeCommand>
    {
        public UpdateSettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // NotEmpty rejects null and the default value of Code's type, such as 0 for a number.
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد نوع تسویه وارد نشده است"));

            // The unit of work context is passed on to the shared rules; this class does not use
            // it itself.
            Include(new SettlementTypeCommandValidator(unitOfWorkContext, translate));
        }
    }

    internal sealed class UpdateSettlementTypeCommandHandler : IRequestHandler<UpdateSettlementTypeCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateSettlementTypeCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateSettlementTypeCommand request, CancellationToken cancellationToken)
        {

            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Code is the fourth constructor argument and identifies the settlement type to
            // update. The other three fields are taken from the request as given.
            Entity entity = new Entity(request.Name, request.TaxEquivalentCode, request.Summary, request.Code);
            await uow.SettlementTypeRepository.UpdateAsync(entity);

            // Data is true whenever UpdateAsync returns without throwing.
            return new BaseCommandResponse<bool> { Message = _translate.GetValue("نوع تسویه با موفقیت ویرایش شد"), Data = true };
        }
    }
}
