/*
 * Request message for confirming or unconfirming a set of orderings by invoice serial, answered
 * through MediatR with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    public class ConfirmOrderingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<long> InvoiceSerials { get; set; }
        /// <summary>
        /// Chooses whether the orderings are confirmed or unconfirmed.
        /// </summary>
        public bool IsConfirmed { get; set; }
        /// <summary>
        /// Asks for automatic printing at the stores.
        /// </summary>
        public bool IsStoreAutoPrint { get; set; }

    }
}
