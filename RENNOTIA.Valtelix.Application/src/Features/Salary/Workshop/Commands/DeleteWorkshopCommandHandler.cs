/*
 * Stores the unit-of-work context and translator for the MediatR handler of DeleteWorkshopCommand,
 * whose answer is a BaseCommandResponse<bool>.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    /// <summary>
    /// Deletes a workshop; linked wage ruling checks happen earlier in DeleteWorkshopValidator.
    /// </summary>
    internal sealed partial class DeleteWorkshopCommandHandler : IRequestHandler<DeleteWorkshopCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The context is kept, not a unit of work; the create handler calls GetUnitOfWork() on it
        /// at each request.
        /// </summary>
        private readonly IUnitOfWorkContext unitOfWorkContext;
        /// <summary>
        /// Turns message text into the response message, as GetValue does in the create handler.
        /// </summary>
        private readonly ITranslate translate;
        public DeleteWorkshopCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
    }
}
