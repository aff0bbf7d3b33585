/*
 * This part of the partial extended repository holds version-history reads. One returns every
 * version change matched by a name as a result set, and the other returns the latest version name
 * for a given module.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
    public partial interface IExtendedRepository
    {
        Task<ResultSet<VersionChangeDto>> GetAllVersionChangeAsync(string name);
        Task<string> GetLastVersionNameAsync(ValtelixModule module);
    }
}
