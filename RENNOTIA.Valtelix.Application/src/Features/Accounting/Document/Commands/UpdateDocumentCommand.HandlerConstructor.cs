/*
 * Stores the five services that the other parts of the partial UpdateDocumentCommandHandler use.
 * The constructor only assigns them, so this part makes no calls and holds no logic.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{

    internal sealed partial class UpdateDocumentCommandHandler : IRequestHandler<UpdateDocumentCommand, BaseCommandResponse<long>>
    {
        /// <summary>
        /// All five fields are readonly and are set only here. Code in other parts of the class can
        /// read them but never replace them.
        /// </summary>
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITranslate translate;
        private readonly IMediator mediator;
        private readonly ITokenHelper tokenHelper;
        private readonly IDocumentValidation documentValidation;

        /// <summary>
        /// Each argument is kept as given, with no null checks.
        /// </summary>
        public UpdateDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IMediator mediator,
            ITokenHelper tokenHelper,
            IDocumentValidation documentValidation)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
            this.mediator = mediator;
            this.tokenHelper = tokenHelper;
            this.documentValidation = documentValidation;
        }
    }
}
