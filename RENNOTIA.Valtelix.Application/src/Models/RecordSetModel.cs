/*
 * Row shape with an __RowNo_ integer and an __RC long.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class RecordSetModel
{
    public int __RowNo_ { get; set; }
    public long __RC { get; set; }
}
