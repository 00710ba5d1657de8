/*
 * Validates that a property value consists only of digits, at most 100 of them.
 */
using System.ComponentModel.DataAnnotations;

namespace Moonlit.Validations;

/// <summary>
/// 验证手机号
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
public sealed class PhoneAttribute : RegularExpressionAttribute
{
    public PhoneAttribute() : base(Regex)
    {
      ErrorMessage = "电话号码应该为数字";
    }
    /// <summary>
    /// The {0,100} quantifier allows zero digits, so an empty value matches.
    /// </summary>
    public const string Regex = "^\\d{0,100}$";
}
