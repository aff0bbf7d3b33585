/*
 * Holds the selected hall's name and short code, with lists of hall header DTOs and per-table
 * status DTOs for a waiter view.
 */
namespace RENNOTIA.Valtelix.UI.Models.Waiter;

public class HallModel
{
    public string SelectedHallName { get; set; }
    public short SelectedHallCode { get; set; }
    public List<Application.DTOs.Restaurant.Hall.HallHeaderDto> HallHeaders { get; set; }
    public List<Application.DTOs.Waiter.HallTableStatusDto> HallStatus { get; set; }
}
