using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// One side of a bank discrepancy link, a row of table Hs_LinkConfilict: either a bank statement
    /// row (Link_list) or a document article (Link_Daftar). All rows of one link share the link
    /// code; a code of 0 makes the insert take a new one and write it back.
    /// </summary>
    [Table("Hs_LinkConfilict")]
    public class DocumentBankStatementLink
    {
        public DocumentBankStatementLink(long linkedCode, DateTime? date, long? code, bool isDocumentArticle)
        {
            if (isDocumentArticle)
            {
                DocumentArticleCode = linkedCode;
            }
            else
            {
                BankStatementItemCode = linkedCode;
            }

            Date = date;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long? BankStatementItemCode { get; set; }
        public long? DocumentArticleCode { get; set; }
        public DateTime? Date { get; set; }
    }
}
