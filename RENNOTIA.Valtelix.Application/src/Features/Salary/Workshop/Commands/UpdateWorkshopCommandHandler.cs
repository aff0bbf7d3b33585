/*
 * MediatR handler for UpdateWorkshopCommand, answering with a BaseCommandResponse<bool>; it keeps
 * the injected unit-of-work context and translator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    internal sealed partial class UpdateWorkshopCommandHandler : IRequestHandler<UpdateWorkshopCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// This field holds the context rather than a resolved unit of work, as in
        /// CreateWorkshopCommandHandler, which calls GetUnitOfWork inside Handle.
        /// </summary>
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        public UpdateWorkshopCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }
    }
}
