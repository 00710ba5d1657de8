/*
 * Keeps a list of observers and calls Update on each registered one with the argument given to
 * Notify, in registration order.
 */
namespace Moonlit.PatternDesign;

public class Observable<TArg>
{
    private List<IObserver<TArg>> _observers = new List<IObserver<TArg>>();

    /// <summary>
    /// 注册观察响应器
    /// </summary>
    public void Register(IObserver<TArg> observer)
    {
        // Skips an observer already in the list by reference, so registering it twice still gives
        // one Update per Notify.
        if (_observers.Where(o => o == observer).Select(o => observer).Count() == 0)
            _observers.Add(observer);
    }
    /// <summary>
    /// 移除观察响应器
    /// </summary>
    public void Unregister(IObserver<TArg> observer) => _observers.RemoveAll(o => o == observer);

    /// <summary>
    /// 通知观察响应器
    /// </summary>
    public void Notify(TArg arg)
    {
        foreach (var observer in _observers)
            observer.Update(arg);
    }
}
