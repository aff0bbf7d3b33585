/*
 * MediatR request that carries a summary, a date, cheque codes and a target bank account code, and
 * is answered with a string command response.
 */
using MediatR;
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class DepositeChequeToBankCommand : IRequest<BaseCommandResponse<string>>
    {
        public string Summary { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Both a single code and a collection of codes are present, and nothing in this class
        /// links them or requires either one.
        /// </summary>
        public long ChequeCode { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long BankAccountCode { get; set; }
    }
}
