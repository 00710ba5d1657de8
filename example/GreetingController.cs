/*
 * Answers GET /greeting with a greeting that names the caller, the application and the server
 * port, the last two taken from the container through the constructor.
 */
using Microsoft.AspNetCore.Mvc;
using Moonlit.Boot;

namespace Moonlit.Example;

[ApiController]
[Route("greeting")]
public class GreetingController : ControllerBase
{
    private readonly Server _server;
    private readonly IMoonlitApplication _application;

    public GreetingController(Server server, IMoonlitApplication application)
    {
        _server = server;
        _application = application;
    }

    [HttpGet]
    public string Get(string name)
    {
        return $"Hello {name}, from {_application.ApplicationName} on port {_server.Port}";
    }
}
