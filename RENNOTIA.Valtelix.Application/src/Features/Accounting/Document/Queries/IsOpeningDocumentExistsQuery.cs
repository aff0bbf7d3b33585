/*
 * Declares a MediatR request with no fields whose bool response tells whether an opening document
 * exists.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class IsOpeningDocumentExistsQuery : IRequest<BaseCommandResponse<bool>>
{
}
