/*
 * Minimal string-keyed cache contract: Set stores any object with a TimeSpan argument, Get hands
 * it back typed as object, and Remove drops a key.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;

using Moonlit.Cap;

using System;
using System.Collections.Concurrent;
using System.Text.Json;

namespace Moonlit.Caching
{
    public interface ICache
    {
        void Remove(string cacheKey);

        void Set(string cacheKey, object target, TimeSpan ts);

        object Get(string cacheKey);
    }
}
