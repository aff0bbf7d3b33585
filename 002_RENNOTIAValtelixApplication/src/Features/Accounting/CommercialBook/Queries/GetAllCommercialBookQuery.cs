using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Queries
{
    /// <summary>
    /// All filter fields come from CommericalBookGetListFilter. The query adds none of its own.
    /// </summary>
    public class GetAllCommercialBookQuery : CommericalBookGetListFilter, IRequest<BaseCommandResponse<ResultSet<CommercialBookDto>>>
    {
        public GetAllCommercialBookQuery() : base()
        { }

    }
}
