using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands
{
    public class DeleteWageRulingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
    internal sealed class DeleteWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteWageRulingCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(DeleteWageRulingCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork uow = unitOfWorkContext.GetUnitOfWork();

            await uow.WageRulingRepository.DeleteAsync(request.Code);

            BaseCommandResponse<bool> commandResponse = new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = translate.GetValue("حکم با موفقیت حذف شد")
            };
            return commandResponse;
        }
    }
}
