/*
 * MediatR request that carries a summary, a date, cheque codes and optional account codes, and is
 * answered with a string command response.
 */
using MediatR;
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class RefundChequeCommand : IRequest<BaseCommandResponse<string>>
    {
        public string Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        /// <summary>
        /// All four account codes are nullable, so a sender may leave out any of them.
        /// </summary>
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
    }
}
