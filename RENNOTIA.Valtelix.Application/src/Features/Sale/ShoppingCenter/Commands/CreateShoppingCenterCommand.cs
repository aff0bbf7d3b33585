/*
 * Creates a shopping center. The command extends the shared ShoppingCenterCommandDto with an
 * optional Code. The handler builds a ShoppingCenter domain entity from the request, inserts it
 * through the repository, and replies with the entity's code and a translated success message. The
 * validator pulls in ShoppingCenterCommandValidator through Include, so creation checks the same
 * field rules that update uses.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;
using MediatR;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    public class CreateShoppingCenterCommand : ShoppingCenterCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public short? Code { get; set; }
    }

    internal sealed class CreateShoppingCenterCommandHandler : IRequestHandler<CreateShoppingCenterCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public CreateShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // DetailAccountCode.Value throws on null. The NotNull rule in
            // ShoppingCenterCommandValidator is what rejects that case before this line.
            var entity = new Domain.Entities.Sale.ShoppingCenterAggregate.ShoppingCenter(
                request.Name,
                request.Type,
                request.Summary,
                request.DetailAccountCode.Value,
                request.UserCodes,
                request.Code
                );

            // The insert goes through the unit of work's repository. No separate commit appears in
            // this handler.
            await unitOfWork.ShoppingCenterRepository.InsertAsync(entity);

            // Data is read from the entity after InsertAsync, not from request.Code, which may be
            // null.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = string.Format(_translate.Format_ShoppingCenter_InsertSuccessfully, entity.Name)
            };
        }
    }

    public sealed class CreateShoppingCenterCommandValidator : AbstractValidator<CreateShoppingCenterCommand>
    {
        public CreateShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            Include(new ShoppingCenterCommandValidator(unitOfWorkContext, translate));
        }
    }
}
