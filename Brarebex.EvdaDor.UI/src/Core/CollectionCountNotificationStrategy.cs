using System;
using System.Collections;

using JetBrains.Annotations;

using Brarebex.EvdaDor.UI.Core;

namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// Is used by a <see cref="CollectionNotifier"/>. It specifies,
    /// what DisplayMember should be displayed from the observed collection.
    /// This class will return the collection count of the <see cref="IList"/> which
    /// has been attached to via the bound property.
    /// </summary>
    public class CollectionCountNotificationStrategy : ICollectionNotificationStrategy
    {
        /// <summary>
        /// Gets the value which should be displayed to the user.
        /// </summary>
        /// <param name="source">The source of the observed collection.</param>
        /// <returns>The display member from the observed collection.</returns>
        [NotNull]
        public object GetDisplayMember([NotNull] IList source)
        {
            // Null is rejected rather than shown as zero.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), "The source collection was set to null");
            }

            // Returned as a boxed int. An empty list shows 0.
            return source.Count;
        }
    }
}
