/*
 * Exposes a read-only identifier whose type is the generic parameter T.
 */
namespace Moonlit.Data
{
    public interface IKeyObject<T>
    {
        T Id { get; }
    }
}
