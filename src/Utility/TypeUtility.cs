/*
 * Extension methods find, by open generic definition, the closed generic interface a type
 * implements or the closed generic class in its inheritance chain, returning null when absent.
 */
namespace Moonlit.Utility
{
    public static class TypeUtility
    {
        /// <summary>
        /// 获取指定类型的某个泛型接口类型
        /// </summary>
        /// <param name="type"></param>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        /// <exception cref="MoonlitValidationException"></exception>
        public static Type GetGenericInterface(this Type type, Type interfaceType)
        {
            if (!interfaceType.IsGenericType)
            {
                throw new MoonlitValidationException("interfaceType must be generic");
            }
            // Returns null when nothing matches; with several closed forms, the first one
            // GetInterfaces reports wins.
            return type.GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == interfaceType);
        }

        /// <summary>
        /// 获取指定类型继承链中的某个泛型类型
        /// </summary>
        ///  <param name="type"></param>
        /// <param name="genericType"></param>
        /// <returns></returns>
        public static Type GetGenericType(this Type type, Type genericType)
        {
            // Requires an open definition such as List<>; a closed type like List<int> is
            // rejected.
            if (!genericType.IsGenericType || !genericType.IsGenericTypeDefinition)
            {
                throw new MoonlitValidationException($"genericType {genericType.FullName} must be generic type defination");
            }

            var  current = type;
            while (current != null)
            {
                if (current.IsGenericType && current.GetGenericTypeDefinition() == genericType)
                {
                    return current;
                }

                // Climbs base classes only, stopping after object, whose BaseType is null;
                // interfaces are never checked.
                current = current.BaseType;
            }

            return null;
        }
    }
}
