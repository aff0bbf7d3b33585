/*
 * Carries one boolean, ProductionOrderNoBase, for an order list view; it is false unless set.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class OrderListViewModel
{
    public bool ProductionOrderNoBase { get; set; }
}
