/*
 * Holds one integer limit per area: accounting, salary, treasury, warehouse, sale and user.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock;

public class LockLimitDto
{
    public int Accounting { get; set; }
    public int Salary { get; set; }
    public int Treasury { get; set; }
    public int WareHouse { get; set; }
    public int Sale { get; set; }
    public int User { get; set; }
}
