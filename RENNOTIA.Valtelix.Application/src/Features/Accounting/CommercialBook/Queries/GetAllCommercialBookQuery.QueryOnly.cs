/*
 * List query that takes its filter fields by inheriting CommericalBookGetListFilter and expects a
 * ResultSet of CommercialBookDto as its data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Queries;

public class GetAllCommercialBookQuery : CommericalBookGetListFilter, IRequest<BaseCommandResponse<ResultSet<CommercialBookDto>>>
{
}
