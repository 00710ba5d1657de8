/*
 * Marks entities that expose a readable and writable IsDeleted flag.
 */
namespace Moonlit.Data
{
    public interface IDeleteableEntity
    {
        bool IsDeleted { get; set; }
    }
}
