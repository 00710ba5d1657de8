/*
 * Computes Fibonacci numbers by plain double recursion, with Fib(0)=0 and Fib(1)=Fib(2)=1, so
 * Fib(5) is 5; a negative n also returns 1 through the n <= 2 test.
 */
namespace Moonlit.Arithmetic;

public class Fibonacci
{
    public long Fib(long n)
    {
        if (n == 0)
        {
            return 0;
        }

        if (n <= 2)
        {
            return 1;
        }

        return Fib(n - 1) + Fib(n - 2);
    }
}
