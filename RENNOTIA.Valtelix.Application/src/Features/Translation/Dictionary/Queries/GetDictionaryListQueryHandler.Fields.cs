/*
 * Holds the readonly fields of the partial handler that answers a GetDictionaryListQuery with
 * DictionaryDto items: an ITalrozaService and an IConfiguration.
 */
using System.Collections.Generic;
using System.Linq;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IServices;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries;
public partial class GetDictionaryListQueryHandler : IRequestHandler<GetDictionaryListQuery, BaseCommandResponse<IEnumerable<DictionaryDto>>>
{
    #region Fields

    private readonly ITalrozaService _talrozaService;
    /// <summary>
    /// Written with its full name because Microsoft.Extensions.Configuration is not among the
    /// usings.
    /// </summary>
    private readonly Microsoft.Extensions.Configuration.IConfiguration _configuration;


    #endregion


}
