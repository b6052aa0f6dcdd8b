/*
 * Maps a named content filter set between its configuration element and a serializable object.
 * Each filter entry is handed to ContentFilterEntryExtension.Convert, and the size limits and
 * nested-archive threshold are copied directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.MailValidation
{
    [Serializable]
    public class ContentFilterSet
    {
        /// <summary>
        /// Marked as the key through DataAnnotations, so a set is identified by its name.
        /// </summary>
        [Key]
        public string Name { get; set; }      
        
        public IList<ContentFilterEntry> FilterEntries { get; set; }

        public long? MaxMailSize { get; set; }

        public long? AutoUploadToWebPortalThreshold { get; set; }

        public int RejectNestedArchiveThreshold { get; set; }
    }

    public static class ContentFilterSetExtension
    {
        public static ContentFilterSet Convert(this ContentFilterSetConfigurationElement s)
        {
            var set = new ContentFilterSet
            {
                Name = s.Name,
                MaxMailSize = s.MaxMailSize,
                AutoUploadToWebPortalThreshold = s.AutoUploadToWebPortalThreshold,
                RejectNestedArchiveThreshold = s.RejectNestedArchiveThreshold
            };
            // A missing entry collection leaves FilterEntries null rather than an empty list, so
            // readers of the set must allow for null.
            if (s.FilterEntries != null)
            {
                set.FilterEntries =
                    new List<ContentFilterEntry>(
                                                 from ContentFilterEntryConfigurationElement e in s.FilterEntries
                                                 select e.Convert()
                                                );
            }
            return set;
        }

        public static ContentFilterSetConfigurationElement Convert(this ContentFilterSet filterSet)
        {
            var element = new ContentFilterSetConfigurationElement
            {
                Name = filterSet.Name,
                MaxMailSize = filterSet.MaxMailSize,
                AutoUploadToWebPortalThreshold = filterSet.AutoUploadToWebPortalThreshold,
                RejectNestedArchiveThreshold = filterSet.RejectNestedArchiveThreshold
            };

            if (filterSet.FilterEntries != null)
            {
                // Entries are appended to the collection the new element already holds; when
                // FilterEntries is null nothing is added.
                element.FilterEntries.AddRange(from ContentFilterEntry e in filterSet.FilterEntries
                                               select e.Convert());
            }
            return element;
        }
    }
}
