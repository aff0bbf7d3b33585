/*
 * Detaches a summary form from its accounting document and deletes that document. It loads the
 * form by Code and clears the link in the repository. It then sends a DeleteDocumentCommand
 * through MediatR, marked as coming from the Salary module and set to delete attachments. The
 * response passes on the delete command's message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands
{

    internal sealed partial class DeleteSummaryFormAccDocumentCommandHandler : IRequestHandler<DeleteSummaryFormAccDocumentCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private IMediator mediator;

        public DeleteSummaryFormAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.mediator = mediator;
        }
        #endregion

        #region [توابع]

        //===============================================================================================
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSummaryFormAccDocumentCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // GetAsync returns a wrapper, and the form itself is read from its SummaryForm
            // property.
            var summaryForm = (await unitOfWork.SummaryFormRepository.GetAsync(request.Code)).SummaryForm;
            // AccDocumentNumber and FiscalYear are nullable. If the form has no linked document,
            // .Value throws InvalidOperationException before anything is unlinked or deleted.
            await unitOfWork.SummaryFormRepository.UnLinkDocumentAsync(summaryForm.AccDocumentNumber.Value, summaryForm.FiscalYear.Value);

            // The link is removed first, so the form no longer points at the document when the
            // accounting delete runs. Only the form's one document number is sent.
            var res = await mediator.Send(new DeleteDocumentCommand
            {
                RequesterSystem = SystemModule.Salary,
                Numbers = new List<long> { summaryForm.AccDocumentNumber.Value },
                FiscalYear = summaryForm.FiscalYear.Value,
                DeleteAttachment = true
            });

            // Data is true whenever this point is reached. The outcome text comes from the delete
            // command's response.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = res.Message
            };
        }
        #endregion
    }
}
