/*
 * Request asking, through MediatR, for the accounting article lines of a treasury document; the
 * response is a BaseCommandResponse carrying DocumentItemParamDto items.
 */
using System.Collections.Generic;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
public class  CalculateTrsAccArticlesQuery : IRequest<BaseCommandResponse<IEnumerable<DocumentItemParamDto>>>
{
    public TreasuryDocument Document { get; set; }
    public SystemModule IssuerSystem { get; set; }
}
