/*
 * Generic factory contract whose parameterless Create returns a T.
 */
namespace Moonlit.DependencyInjection
{
    public interface IDependencyFactory<T>
    {
        T Create();
    }
}
