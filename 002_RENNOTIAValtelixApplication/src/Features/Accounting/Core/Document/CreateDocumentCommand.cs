using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

public class CreateDocumentCommand : DocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Read and written in JSON as the enum member name rather than its number. Also passed on as
    /// the issuer of each attachment.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SystemModule IssuerSystem { get; set; }

    public DocumentState State { get; set; }
}
