namespace Brarebex;

using System;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.Serialization;

public static class ObjectExtension
{
    /// <summary>
    /// Reads the stream from its position to its end.
    /// </summary>
    public static byte[] GetAllBytes(this Stream stream)
    {
        if (stream == null) { throw new ArgumentNullException(nameof(stream)); }

        using var result = new MemoryStream();
        stream.CopyTo(result);

        return result.ToArray();
    }

    /// <summary>
    /// The name of the method the lambda calls, e.g. "Echo" for c =&gt; c.Echo("hi").
    /// </summary>
    public static string GetMethodName(this LambdaExpression expression)
    {
        if (expression == null) { throw new ArgumentNullException(nameof(expression)); }

        var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
        if (body is MethodCallExpression call) { return call.Method.Name; }

        throw new ArgumentException("The expression must call a method.", nameof(expression));
    }

    public static T GetValue<T>(this SerializationInfo info, string name)
    {
        if (info == null) { throw new ArgumentNullException(nameof(info)); }

        return (T)info.GetValue(name, typeof(T));
    }

    /// <summary>
    /// Reads the value stored under the name of the property the lambda reads, e.g. "Sender" for () =&gt; Sender.
    /// </summary>
    public static T GetValue<T>(this SerializationInfo info, Expression<Func<T>> property)
    {
        if (property == null) { throw new ArgumentNullException(nameof(property)); }

        return info.GetValue<T>(((MemberExpression)property.Body).Member.Name);
    }
}
