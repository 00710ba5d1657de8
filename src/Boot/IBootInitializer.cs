/*
 * Contract for a component exposing a single parameterless Init step.
 */
namespace Moonlit.Boot
{
    public interface IBootInitializer
    {
        void Init();
    }
}
