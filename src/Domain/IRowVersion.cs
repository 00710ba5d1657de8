/*
 * Exposes a settable integer RowVersion for entities that carry a version.
 */
namespace Moonlit.Domain;

public interface IRowVersion
{
    int RowVersion { get; set; }
}
