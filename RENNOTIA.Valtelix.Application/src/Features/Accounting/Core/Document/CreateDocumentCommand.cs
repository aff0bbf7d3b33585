using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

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

    /// <summary>
    /// For a document another system issues: a temporary normal document with the next free
    /// number, daily code (on its date) and reference code of the login's fiscal year.
    /// </summary>
    public async Task<CreateDocumentCommand> WithNextNumbersAsync(IMediator mediator, CancellationToken cancellationToken = default)
    {
        State = DocumentState.Temp;
        Type = AccDocumentType.Normal;
        Number = (await mediator.Send(new GetMaxDocumentNumberQuery(), cancellationToken)).Data;
        DailyCode = (await mediator.Send(new GetMaxDocumentDailyCodeQuery { DateLocal = Date.GetSystemDate() }, cancellationToken)).Data;
        ReferenceCode = (await mediator.Send(new GetMaxDocumentReferenceCodeQuery(), cancellationToken)).Data;
        return this;
    }
}
