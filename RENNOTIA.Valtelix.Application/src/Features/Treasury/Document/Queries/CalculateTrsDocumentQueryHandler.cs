using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

internal sealed partial class CalculateTrsDocumentQueryHandler : IRequestHandler<CalculateTrsDocumentQuery, BaseCommandResponse<TreasuryDocument>>
{
}
