/*
 * Tests for query helpers over three in-memory items keyed by Id: lookups by one key or several,
 * predicates built from a property name, OR-combined predicates, and the cache of compiled
 * property accessors.
 */
using System.Linq.Expressions;
using Moonlit.Data;
using Moonlit.Linq.Expressions;
using Xunit;

namespace Moonlit.Tests;

public class Item : IKeyObject<int>
{
    public int Id { get; set; }
    public string Name { get; set; }
}

public class DataTests
{
    static readonly Item[] Items = { new() { Id = 1, Name = "a" }, new() { Id = 2, Name = "b" }, new() { Id = 3, Name = "c" } };

    /// <summary>
    /// Projects to Ids so results compare as plain arrays; order follows the source, so ByIds with
    /// 3, 1 yields 1, 3.
    /// </summary>
    static int[] Ids(IQueryable<Item> query) => query.Select(x => x.Id).ToArray();

    [Fact]
    public void ById_AndByIds_FilterOnTheKey()
    {
        var query = Items.AsQueryable();

        Assert.Same(Items[1], query.ById(2));
        Assert.Null(query.ById(9));
        Assert.Equal(new[] { 1, 3 }, Ids(query.ByIds<Item, int>(new[] { 3, 1 })));
        Assert.Empty(query.ByIds<Item, int>(Array.Empty<int>()));
    }

    [Fact]
    public void ExpressionUtility_BuildsInAndEqualsPredicates_AndReadsMembers()
    {
        var query = Items.AsQueryable();
        Expression<Func<Item, object>> boxed = x => x.Id;

        Assert.Equal(new[] { 1, 3 }, Ids(query.Where(ExpressionUtility.In<Item, int>("Id", new List<int> { 1, 3 }))));
        Assert.Equal(new[] { 2 }, Ids(query.Where(ExpressionUtility.Equals<Item, string>("Name", "b"))));
        // Boxing Id into object wraps the member access in a conversion, which GetMemberInfo sees
        // through; a constant has no member and throws.
        Assert.Equal(nameof(Item.Id), ExpressionUtility.GetMemberInfo(boxed.Body).Name);
        Assert.Throws<NotSupportedException>(() => ExpressionUtility.GetMemberInfo(Expression.Constant(1)));
    }

    [Fact]
    public void WhereOR_MatchesAnyPredicate_AndNothingWithoutOne()
    {
        var query = Items.AsQueryable();

        // With no predicates nothing matches; a predicate matching nothing, like Id 9, just adds
        // no items.
        Assert.Empty(query.WhereOR());
        Assert.Equal(new[] { 1 }, Ids(query.WhereOR(x => x.Id == 1)));
        Assert.Equal(new[] { 1, 3 }, Ids(query.WhereOR(x => x.Id == 1, x => x.Name == "c", x => x.Id == 9)));
    }

    [Fact]
    public void DynamicPropertyAccessorCache_ReadsAndWritesByName()
    {
        var cache = new DynamicPropertyAccessorCache();
        var item = new Item { Id = 5, Name = "old" };

        cache.SetAccessor(typeof(Item), "Name").SetValue(item, "new");
        cache.SetAccessor(typeof(Item), "Id").SetValue(item, 6);

        Assert.Equal("new", cache.GetAccessor(typeof(Item), "Name").GetValue(item));
        Assert.Equal(6, cache.GetAccessor(typeof(Item), "Id").GetValue(item));
        // The same instance on two lookups shows one accessor is kept per type and property name.
        Assert.Same(cache.GetAccessor(typeof(Item), "Id"), cache.GetAccessor(typeof(Item), "Id"));
    }
}
