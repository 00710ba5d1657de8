/*
 * Message bus contract: publish strings to an instance's topic, sync or async; subscribe a queue
 * handler, getting an IDisposable back; and resolve a service scope.
 */
using System;
using System.Threading.Tasks;

namespace Moonlit.Messaging;

public interface IMessageBus
{
    Task PublishMessageAsync(string instance, string topic, string message);

    void PublishMessage(string instance, string topic, string message);

    IDisposable SubscribeMessage(string instance, string topic, string queueName, Func<string, Task> handler);

    Microsoft.Extensions.DependencyInjection.IServiceScope Resolve();
}
