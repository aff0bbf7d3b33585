/*
 * Request for correspondent items matched by a birth date given as a local string and filtered by
 * financial type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentByBirthDateQuery : IRequest<BaseCommandResponse<ResultSet<CorrespondentItemDto>>>
    {
        public string BirthDateLocal { get; set; }
        /// <summary>
        /// In JSON the enum is read and written by member name, not by number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public FinancialType FinancialType { get; set; }
    }
}
