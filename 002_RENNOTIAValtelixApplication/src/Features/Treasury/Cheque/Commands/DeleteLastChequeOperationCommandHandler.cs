using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Deletes the treasury document of a cheque's latest operation, then writes a delete log
    /// entry.
    /// </summary>
    internal sealed class DeleteLastChequeOperationCommandHandler : IRequestHandler<DeleteLastChequeOperationCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly ITranslate __translate;
        private readonly IMediator __mediator;
        public DeleteLastChequeOperationCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            this.__unitOfWorkContext = unitOfWorkContext;
            this.__translate = translate;
            this.__mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteLastChequeOperationCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = this.__unitOfWorkContext.GetUnitOfWork();
            // The serial is passed on unchecked; what happens when the cheque has no operation is
            // left to the repository and the delete command.
            var serial = await unitOfWork.TreasuryDocumentRepository.GetLastChequeOperationDocumentSerialAsync(request.ChequeCode, request.IsChequeIn);

            var deleteResponse = await this.__mediator.Send(new DeleteTrsDocumentCommand
            {
                Serials = new[] { serial },
                RequesterSystem = SystemModule.Treasury
            }, cancellationToken);

            //درج گزارش فعالیت
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(this.__translate.GetValue("حذف آخرین عملیات چک") + " " + this.__translate.GetValue("کد چک") + ":" + request.ChequeCode.ToString(), "Del", "");
            // Data is always true; the outcome of the delete is reported only through its message.
            return new BaseCommandResponse<bool> { Data = true, Message = deleteResponse.Message };
        }
    }
}
