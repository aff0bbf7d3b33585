/*
 * Declares the main menu repository by combining the generic CRUD, insert-with-key, read, update
 * and delete-by-id contracts over MenuItemsDto with an int key, plus one extra delete.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common.MainMenu;

#pragma warning disable CS1591
public interface IMainMenuRepository : ICrudByIdentityRepository<MenuItemsDto, int>,
    IInsertRepositoryWithKey<MenuItemsDto, int>,
    IReadRepository<MenuItemsDto>,
    IUpdateRepository<MenuItemsDto>,
    IDeleteByIdentityRepository<int>
{
    Task DeleteAddButtonAsync(int id);
}
