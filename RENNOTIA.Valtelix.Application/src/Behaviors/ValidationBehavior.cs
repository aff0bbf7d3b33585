using FluentValidation;
using MediatR;
using ValidationException = RENNOTIA.Valtelix.Application.Exceptions.ValidationException;

namespace RENNOTIA.Valtelix.Application.Behaviors;

/// <summary>
/// Runs every FluentValidation validator of the request before its handler. Any failure stops the
/// request: the handler is not called and a ValidationException carrying all the failures (its
/// message is their texts, one a line) goes back to the caller.
/// </summary>
public sealed class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
    where TRequest : notnull
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators)
    {
        _validators = validators;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        if (_validators.Any())
        {
            var context = new ValidationContext<TRequest>(request);
            var failures = new List<FluentValidation.Results.ValidationFailure>();
            // One after another, not in parallel: validators of one request share its scoped
            // unit of work, whose connection takes one command at a time.
            foreach (var validator in _validators)
            {
                var result = await validator.ValidateAsync(context, cancellationToken);
                failures.AddRange(result.Errors.Where(f => f != null));
            }

            if (failures.Count != 0)
                throw new ValidationException(failures);
        }

        return await next();
    }
}
