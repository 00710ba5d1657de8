/*
 * Observer contract with one Update method taking a typed argument.
 */
using System;

namespace Moonlit.PatternDesign
{
    public interface IObserver<TArg>
    {
        void Update(TArg arg);
    }
}
