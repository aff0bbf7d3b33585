/*
 * Holds the dependencies of one part of a partial handler that takes a
 * DeleteLastChequeOperationCommand and answers with a BaseCommandResponse<bool>. The fields are
 * readonly, so they can be set only in a constructor or an initializer.
 */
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
    internal sealed partial class DeleteLastChequeOperationCommandHandler : IRequestHandler<DeleteLastChequeOperationCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code in this feature gets a unit of work from this kind of context by calling
        /// GetUnitOfWork.
        /// </summary>
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly ITranslate __translate;
        private readonly IMediator __mediator;
    }
}
