/*
 * Checks that the Application's MediatR pipeline, set up by ConfigureApplicationServices, runs
 * FluentValidation validators before a request reaches its handler. A small command, handler and
 * validator are declared here and registered from this test assembly next to the Application's own
 * registrations, so the pipeline picks them up. One test sends an invalid command and expects the
 * Application's ValidationException with the handler never called. The other sends a valid command
 * and expects the handler's success response.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application;
using RENNOTIA.Valtelix.Application.Responses;
using Xunit;
using ValidationException = RENNOTIA.Valtelix.Application.Exceptions.ValidationException;

namespace RENNOTIA.Valtelix.Tests;

public class ApplicationTests
{
    public sealed class SaveNameCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string Name { get; set; }
    }

    public sealed class SaveNameCommandHandler : IRequestHandler<SaveNameCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Static and shared by every test and thread, so tests compare a reading taken before and
        /// after rather than an absolute count; Interlocked keeps concurrent increments from being
        /// lost.
        /// </summary>
        public static int Calls;

        public Task<BaseCommandResponse<bool>> Handle(SaveNameCommand request, CancellationToken cancellationToken)
        {
            Interlocked.Increment(ref Calls);
            return Task.FromResult(BaseCommandResponse<bool>.Success(true));
        }
    }

    public sealed class SaveNameCommandValidator : AbstractValidator<SaveNameCommand>
    {
        public SaveNameCommandValidator()
        {
            RuleFor(c => c.Name).NotEmpty().WithMessage("نام را وارد کنید");
        }
    }

    private static IMediator BuildMediator()
    {
        var services = new ServiceCollection();
        services.ConfigureApplicationServices();
        // The test's own request, handler and validator, beside the Application's.
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<ApplicationTests>());
        services.AddValidatorsFromAssemblyContaining<ApplicationTests>();
        // The mediator is resolved from a created scope so that scoped registrations in the
        // pipeline can be resolved.
        return services.BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<IMediator>();
    }

    [Fact]
    public async Task A_failing_validator_stops_the_request_and_its_message_reaches_the_caller()
    {
        var mediator = BuildMediator();
        var before = SaveNameCommandHandler.Calls;

        // An empty name fails NotEmpty, so the failure is expected as an exception thrown from
        // Send, not as an error flag on a response.
        var ex = await Assert.ThrowsAsync<ValidationException>(() => mediator.Send(new SaveNameCommand { Name = "" }));

        Assert.Equal("نام را وارد کنید", ex.Message);
        // The one failing rule gives exactly one error, and its message becomes the exception's
        // message.
        Assert.Single(ex.Errors);
        // An unchanged call count shows that validation stopped the request before the handler
        // ran.
        Assert.Equal(before, SaveNameCommandHandler.Calls);
    }

    [Fact]
    public async Task A_valid_request_reaches_its_handler()
    {
        var mediator = BuildMediator();

        var response = await mediator.Send(new SaveNameCommand { Name = "Ali" });

        Assert.True(response.Data);
        Assert.False(response.Error);
    }
}
