/*
 * Declares the MediatR request for deleting one subsidiary account; the response carries a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{
    /// <summary>
    /// Deletes a subsidiary account by code.
    /// </summary>
    public class DeleteSubsidiaryAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The only input: the handler deletes by this code and also writes it into the log entry.
        /// </summary>
        public long Code { get; set; }
    }
}
