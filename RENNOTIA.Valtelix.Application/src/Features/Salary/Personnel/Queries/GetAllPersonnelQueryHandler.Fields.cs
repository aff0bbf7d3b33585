/*
 * Adds to the personnel list handler a pair of readonly fields typed as the unit-of-work context
 * and the translator.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;
internal sealed partial class GetAllPersonnelQueryHandler : IRequestHandler<GetAllPersonnelQuery, BaseCommandResponse<ResultSet<PersonnelDto>>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion
}
