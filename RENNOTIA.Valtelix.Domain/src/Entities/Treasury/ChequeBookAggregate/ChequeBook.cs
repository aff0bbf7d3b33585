using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate
{
    /// <summary>
    /// A cheque book of a bank account, table DASTACHAK, holding the sheets FromNumber to
    /// ToNumber. PrintForm names the print layout of its cheques.
    /// </summary>
    [Table("DASTACHAK")]
    public class ChequeBook
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code.
        /// </summary>
        public ChequeBook(string name, long bankCode, string printForm, long fromNumber, long toNumber,
            string summary, long? code = null)
        {
            Name = name;
            BankCode = bankCode;
            PrintForm = printForm;
            FromNumber = fromNumber;
            ToNumber = toNumber;
            Summary = summary;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long BankCode { get; set; }
        public string PrintForm { get; set; }
        public long FromNumber { get; set; }
        public long ToNumber { get; set; }
        public string Summary { get; set; }
    }
}
