/*
 * Unit of work contract offering both synchronous and task-based commit.
 */
using System.Threading.Tasks;

namespace Moonlit.Data
{
    public interface IUnitOfWork
    {
        void Commit();

        Task CommitAsync();
    }
}
