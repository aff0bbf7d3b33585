/*
 * Declares the MediatR request for closing-document articles, carrying FilterModel filters and
 * expecting a BaseCommandResponse that wraps a ResultSet of ArticleDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.EndYearOperation.Queries;
public class ClosingDocumentQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>;
