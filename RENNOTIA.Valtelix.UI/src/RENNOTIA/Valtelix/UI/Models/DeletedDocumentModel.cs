/*
 * One deleted-document row: its Code, Year, DocumentNumber and document date, plus DeleteDate,
 * DeleteTime, UserName, DeleteService and KeyValues. Each date also has a Persian-named string
 * form beside it.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class DeletedDocumentModel
{
    public long Code { get; set; }
    public int Year { get; set; }
    public long DocumentNumber { get; set; }
    public DateTime? DoumentDate { get; set; }
    public string DoumentDatePersian { get; set; }
    public DateTime? DeleteDate { get; set; }
    public string DeleteDatePersian { get; set; }
    public string DeleteTime { get; set; }
    public string UserName { get; set; }
    public string DeleteService { get; set; }
    public string KeyValues { get; set; }
    public long __RC { get; set; }
}
