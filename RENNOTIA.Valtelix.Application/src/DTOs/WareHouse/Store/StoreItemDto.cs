/*
 * Code-and-name store entry from CodeNameModel that adds the IsAllProductCredit flag.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;

public class StoreItemDto : CodeNameModel
{
    //انبار تحت سلطه
    public bool IsAllProductCredit { get; set; }
}
