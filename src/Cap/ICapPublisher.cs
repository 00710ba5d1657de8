/*
 * Publishing contract that sends a string message to a named topic asynchronously.
 */
namespace Moonlit.Cap
{
    public interface ICapPublisher
    {
        Task PublishMessageAsync(string topicName, string message);    
    }
}
