/*
 * Deletes a fiscal year by code and then logs the deletion with action "Del". Unlike the create
 * and update handlers, no gap check follows. The reply is true with a translated message once both
 * calls return.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands
{
    public class DeleteFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class DeleteFiscalYearCommandHandler : IRequestHandler<DeleteFiscalYearCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteFiscalYearCommand request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The delete precedes the log entry, so a delete that throws writes no log row.
            await unitOfWork.FiscalYearRepository.DeleteAsync(request.Code);
            await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("حذف سال مالی"), "Del", request.Code.ToString());

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("سال مالی با موفقیت حذف شد")
            };
        }
    }
}
