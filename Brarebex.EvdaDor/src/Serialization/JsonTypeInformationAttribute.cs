/*
 * Marker attribute for classes; it carries no data beyond its presence.
 */
using System;

namespace Brarebex.EvdaDor.Serialization
{
    [AttributeUsage(AttributeTargets.Class)]
    public class JsonTypeInformationAttribute : Attribute
    {
        public JsonTypeInformationAttribute()
        {

        }
    }
}
