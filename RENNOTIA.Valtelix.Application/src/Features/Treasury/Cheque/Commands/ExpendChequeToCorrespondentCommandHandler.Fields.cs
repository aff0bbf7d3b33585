/*
 * Declares the dependencies of the handler that spends a cheque to a correspondent, answering an
 * ExpendChequeToCorrespondentCommand with a BaseCommandResponse of string. Every member of the
 * partial class shares these readonly fields: a unit-of-work source for data access, a translator
 * for message text and a mediator for dispatching further requests. They are held the same way as
 * in the deposit handler.
 */
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Posts one treasury document per received cheque, spending it from its current cash desk to
    /// one business partner.
    /// </summary>
    internal sealed partial class ExpendChequeToCorrespondentCommandHandler : IRequestHandler<ExpendChequeToCorrespondentCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly ITranslate __translate;
        private readonly IMediator __mediator;
    }
}
