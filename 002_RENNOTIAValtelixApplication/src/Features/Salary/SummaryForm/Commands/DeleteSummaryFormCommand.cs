using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands
{
    public class DeleteSummaryFormCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteSummaryFormCommandHandler : IRequestHandler<DeleteSummaryFormCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public DeleteSummaryFormCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSummaryFormCommand request, CancellationToken cancellationToken)
        {
            await unitOfWorkContext.GetUnitOfWork().SummaryFormRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("صورتخلاصه با موفقیت حذف شد")
            };
        }
        #endregion
    }
}
