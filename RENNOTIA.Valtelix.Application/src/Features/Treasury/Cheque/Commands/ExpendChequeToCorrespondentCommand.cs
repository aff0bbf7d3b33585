/*
 * MediatR request that carries a correspondent code, account codes, a summary, a date and cheque
 * codes, and is answered with a string command response.
 */
using MediatR;
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class ExpendChequeToCorrespondentCommand : IRequest<BaseCommandResponse<string>>
    {
        public long CorrespondentCode { get; set; }
        public long SubsidiaryAccountCode { get; set; }
        /// <summary>
        /// The cost-center and project codes are nullable, so they can be left unset, while the
        /// correspondent and subsidiary codes default to zero.
        /// </summary>
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
    }
}
