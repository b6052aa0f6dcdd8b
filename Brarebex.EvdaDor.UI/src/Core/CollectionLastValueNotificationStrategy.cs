using System;
using System.Collections;

using JetBrains.Annotations;

using Brarebex.EvdaDor.UI.Core;

namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// Is used by a <see cref="CollectionNotifier"/>. It specifies,
    /// what DisplayMember should be displayed from the observed collection.
    /// This class will return the last value of the <see cref="IList"/> which
    /// has been attached to via the bound property.
    /// </summary>
    /// <remarks>
    ///  The value which should be displayed to the user.
    /// </remarks>
    public class CollectionLastValueNotificationStrategy : ICollectionNotificationStrategy
    {
        /// <summary>
        /// Gets the last value of the observed collection.
        /// </summary>
        /// <param name="source">The last value of the observed collection.</param>
        /// <returns>The last item of the observed collection.</returns>
        [CanBeNull]
        public object GetDisplayMember([NotNull] IList source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), "The source collection was set to null");
            }

            // An empty list gives null instead of an index error.
            if (source.Count == 0)
            {
                return null;
            }

            // A null last item gives the same result as an empty list.
            return source[source.Count - 1];
        }
    }
}
