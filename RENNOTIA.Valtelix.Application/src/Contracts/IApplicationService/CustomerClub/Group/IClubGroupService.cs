/*
 * Saves a customer-club group model and returns a ClubGroupModelService result asynchronously.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.ApplicationService.Group;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Group;

public interface IClubGroupService
{
    Task<ClubGroupModelService> SaveClubGroupAsync(ClubGroupModelService model);
}
