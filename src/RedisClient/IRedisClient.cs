/*
 * Redis client contract covering strings, hashes, lists, sorted sets, counters and expiry; most
 * commands come in synchronous and Task-returning pairs with the same parameter types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

    namespace Moonlit.RedisClient
{
    /// <summary>
    /// Redis访问接口
    /// </summary>
    public interface IRedisClient
    {
        /// <summary>
        /// 设置一个字典值
        /// </summary>

        void HSet(string key, string field, string value);
        /// <summary>
        /// 如果该 field 中的键不存在，则添加映射到 field 的键值对
        /// </summary>
        bool HSetNx(string key, string field, string value);

        Task<bool> HSetNxAsync(string key, string field, string value);
               
        /// <summary>
        /// The increment is an int while the returned count is a long.
        /// </summary>
        long HIncrBy(string key, string field, int incrBy);

        Task<long> HIncrByAsync(string key, string field, int incrBy);

        /// <summary>
        /// values is params, so hash items can be passed one by one or as an array.
        /// </summary>
        void HMSet(string key, params HashItem[] values);
        Task HMSetAsync(string key, params HashItem[] values);

        HashItem[] HMGet(string key, string[] fields);
        Task<HashItem[]> HMGetAsync(string key, string[] fields);

        HashItem[] HGetAll(string key);

        Task<HashItem[]> HGetAllAsync(string key);

        string Get(string cacheKey);
        Task<string> GetAsync(string cacheKey);
        
        /// <summary>
        /// Returns a nullable Int32, so callers must handle a null result.
        /// </summary>
        Task<Int32?> TtlAsync(string cacheKey);
        Int32? Ttl(string cacheKey);

        /// <summary>
        /// expiry defaults to null, so callers may omit it.
        /// </summary>
        void Set(string cacheKey, string target, TimeSpan? expiry = null);
        Task SetAsync(string cacheKey, string target, TimeSpan? expiry = null);

        void Expire(string cacheKey, TimeSpan ts);
        Task ExpireAsync(string cacheKey, TimeSpan ts);

        IEnumerable<string> MGet(IEnumerable<string> cacheKeys);
        /// <summary>
        /// Keys and values arrive as two separate sequences rather than as pairs.
        /// </summary>
        void MSet(IEnumerable<string> cacheKey, IEnumerable<string> values);

        bool Exists(string key);

        long Incr(string key);

        Task<long> IncrAsync(string key);

        /// <summary>
        /// Unlike HIncrBy, the increment here is a long.
        /// </summary>
        long IncrBy(string key, long count);

        Task<long> IncrByAsync(string key, long count);

        /// <summary>
        /// Decr has no Task-returning counterpart in this contract.
        /// </summary>
        long Decr(string key);

        /// <summary>
        /// Range indices are Int32 here, while LTrim takes Int64 positions.
        /// </summary>
        Task<string[]> LRangeAsync(string key, Int32 start, Int32 end);

        string[] LRange(string key, Int32 start, Int32 end);

        void LPush(string key, string target);

        void LTrim(string key, long start, long end);

        Task LPushAsync(string cacheKey, string target);

        Task LTrimAsync(string cacheKey, Int64 start, Int64 end);

        void ZAdd(string key, double scroe, string value);

        Task ZAddAsync(string key, double scroe, string value);

        /// <summary>
        /// Defaults: both include flags true, isAsc true, limit -1, skip 0; the async form uses
        /// identical defaults.
        /// </summary>
        string[] ZRangeByScroe(string key, double start, double end, bool includeStart = true, bool includeEnd = true, bool isAsc = true, int limit = -1, int skip = 0);

        Task<string[]> ZRangeByScroeAsync(string key, double start, double end, bool includeStart = true, bool includeEnd = true, bool isAsc = true, int limit = -1, int skip = 0);

       /// <summary>
       /// Include flags default to true here too; there are no ordering or paging parameters.
       /// </summary>
       void ZRemRangeByScore(string key, double start, double end, bool includeStart = true, bool includeEnd = true); 

        Task ZRemRangeByScoreAsync(string key, double start, double end, bool includeStart = true, bool includeEnd = true);
        
        /// <summary>
        /// Shares ZRemRangeByScore's bound parameters and defaults but returns a count.
        /// </summary>
        Task<long> ZCountAsync(string key, double start, double end, bool includeStart = true, bool includeEnd = true);

        long ZCount(string key, double start, double end, bool includeStart = true, bool includeEnd = true);
    }
}
