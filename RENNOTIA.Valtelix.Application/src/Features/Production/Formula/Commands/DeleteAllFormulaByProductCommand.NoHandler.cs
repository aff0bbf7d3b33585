/*
 * Request to delete every formula of a product; the optional property code is passed on to the
 * lookup.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteAllFormulaByProductCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}
