/*
 * Contract removing a subscriber identified by its string id.
 */
namespace Moonlit.Messaging;

public interface IUnsubscribe
{
    void Unsubcribe(string scriberId);
}
