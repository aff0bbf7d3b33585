/*
 * Sets up the summary-form delete handler. The constructor stores the unit-of-work context and
 * translator that Handle later uses to delete the record and build its message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands
{

    internal sealed partial class DeleteSummaryFormCommandHandler : IRequestHandler<DeleteSummaryFormCommand, BaseCommandResponse<bool>>
    {
        #region [نهیه کننده ها]

        //---------------------------------------------------------------------- unitOfWorkContext
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        /// <summary>
        /// Both dependencies are assigned as given, with no null checks.
        /// </summary>
        public DeleteSummaryFormCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
        #endregion
    }
}
