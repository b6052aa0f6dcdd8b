/*
 * Extracts the property name from a lambda such as () => vm.Title, so notifications can name a
 * property without a string literal. Any body other than a property access, such as a field or a
 * method call, throws ArgumentException.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class ExpressionExtension
    {
        public static string GetPropertyName<T>(this Expression<Func<T>> viewModelPropertySelector)
        {
            if (viewModelPropertySelector.Body.NodeType != ExpressionType.MemberAccess)
            {
                throw new ArgumentException("A property selector expression has an incorrect format");
            }

            var memberExpression = (MemberExpression)viewModelPropertySelector.Body;
            if (memberExpression.Member.MemberType != MemberTypes.Property)
            {
                throw new ArgumentException("A selected member is not a property");
            }

            return memberExpression.Member.Name;
        }
    }
}
