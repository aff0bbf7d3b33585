/*
 * Declares the request for a hall and table name lookup, answered with a HallTableNameDto. Both
 * codes are optional, and a database name travels with the request as a plain string.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetHallTableNameQuery : IRequest<BaseCommandResponse<HallTableNameDto>>
{
    public short? HallCode { get; set; }
    public short? TableCode { get; set; }

    public string DatabaseName { get; set; }
}
