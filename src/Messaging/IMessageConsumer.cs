/*
 * Consumer contract handling a typed message with a cancellation token, returning a Task.
 */
using System.Threading;

namespace Moonlit.Messaging;

public interface IMessageConsumer<T>
{
    Task Handle(T msg, CancellationToken cancellation);
}
