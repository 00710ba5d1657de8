/*
 * Exposes the IP address and a name for the current connection.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace Moonlit;

/// <summary>
/// 连接信息
/// </summary>
public interface IRemoteAccessor
{
    
    string IpAddress { get; }
    string Name { get; }
}
