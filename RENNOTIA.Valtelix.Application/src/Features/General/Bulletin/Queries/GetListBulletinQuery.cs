/*
 * Defines the bulletin list request: the FilterModel fields plus an optional validation state.
 */
using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries;

public sealed class GetListBulletinQuery : FilterModel
    , IRequest<BaseCommandResponse<ResultSet<BulletinsDto>>>
{
    /// <summary>
    /// Lets JSON clients send the state as its enum member name string; leaving it out keeps it
    /// null.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BulletinValidationState? ValidationState { get; set; }
}
