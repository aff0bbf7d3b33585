/*
 * Declares the MediatR handler that answers a CreateOrderAccDocumentCommand with a
 * BaseCommandResponse<long>, keeping the unit-of-work context, mediator and translator it is given
 * at construction in read-only fields.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    internal sealed partial class CreateOrderAccDocumentCommandHandler : IRequestHandler<CreateOrderAccDocumentCommand, BaseCommandResponse<long>>
    {
        /// <summary>
        /// These three fields are readonly, so each keeps the instance passed to the constructor
        /// for the handler's whole lifetime.
        /// </summary>
        private readonly IUnitOfWorkContext _uow;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;

        /// <summary>
        /// Each argument is stored unchanged in its matching field.
        /// </summary>
        public CreateOrderAccDocumentCommandHandler(
          IUnitOfWorkContext unitOfWorkContext,
          IMediator mediator,
          ITranslate translate)
        {
            _uow = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
        }
    }
}
