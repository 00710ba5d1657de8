/*
 * Startup contract whose Use step receives the ASP.NET Core WebApplication.
 */
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot
{
    public interface IStartup
    {
        void Use(WebApplication webApplication);
    }
}
