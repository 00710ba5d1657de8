using Microsoft.AspNetCore.Builder;
using Moonlit.Boot;

namespace Moonlit.Example;

/// <summary>
/// Found by the boot scan; adds a boot step that marks every response.
/// </summary>
public class ExampleModule : IBootSetup, IApplicationBoot
{
    public void Setup(IBootSetupContext context)
    {
        context.Log("example module: adding the X-Booted-By header");
        context.AddBoot(this);
    }

    public void Use(IApplicationBuilder app)
    {
        app.Use((httpContext, next) =>
        {
            httpContext.Response.Headers["X-Booted-By"] = "example module";
            return next(httpContext);
        });
    }
}
