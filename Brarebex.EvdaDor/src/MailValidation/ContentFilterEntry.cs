/*
 * Converts content filter rules between their configuration-element form and plain serializable
 * objects, in both directions, through the two Convert extension methods. Reading an element
 * copies the entry's fields and turns each condition's content-type elements into a list of their
 * values. It puts in a single default condition when the element has none. Writing back rebuilds
 * the nested element collections and treats null condition or content-type lists as empty. The
 * mapping is not a perfect round trip: an entry with no conditions is written as an empty
 * collection, which reads back as one default condition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Replication.ContentFilter;
using Brarebex.EvdaDor.Serialization;
using Brarebex.EvdaDor.ServiceConfiguration;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Serializable form of one filter rule; Index, Name, the three action strings and the web
    /// portal fallback are copied unchanged by both Convert methods.
    /// </summary>
    [Serializable]
    public sealed class ContentFilterEntry
    {
        public int Index { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// When built by Convert from a configuration element, this list holds at least one
        /// condition, because an empty element collection is replaced by a default one.
        /// </summary>
        public IList<ContentFilterEntryCondition> Conditions { get; set; }

        /// <summary>
        /// The action strings are read and written through ContentFilterActionJsonConverter when
        /// the entry is serialized to or from JSON.
        /// </summary>
        [JsonConverter(typeof(ContentFilterActionJsonConverter))]
        public string ActionOnUntrustedMails { get; set; }

        [JsonConverter(typeof(ContentFilterActionJsonConverter))]
        public string ActionOnTrustedMails { get; set; }

        [JsonConverter(typeof(ContentFilterActionJsonConverter))]
        public string ActionOnWebPortalMails { get; set; }

        public WebPortalContentFilterActionFallback ActionOnWebPortalMailsFallback { get; set; }
    }

    /// <summary>
    /// One condition of a rule; FileName, the size bounds and Scope are copied unchanged in both
    /// directions, and only ContentTypes changes shape, between a string list here and a collection
    /// of value elements in the configuration.
    /// </summary>
    [Serializable]
    public class ContentFilterEntryCondition
    {
        public string FileName { get; set; }

        public IList<string> ContentTypes { get; set; }

        /// <summary>
        /// A null bound is copied as null in both Convert directions.
        /// </summary>
        public long? MinimumSize { get; set; }

        public long? MaximumSize { get; set; }

        public ContentFilterEntryConditionScope Scope { get; set; }
    }

    public static class ContentFilterEntryExtension
    {
        /// <summary>
        /// Builds a fresh list of new condition objects, so later changes to the element's
        /// collection do not reach the returned entry.
        /// </summary>
        public static ContentFilterEntry Convert(this ContentFilterEntryConfigurationElement input)
        {
            var conditions = new List<ContentFilterEntryCondition>();

            // When IsNullOrEmpty reports no conditions, a one-item collection holding a
            // default-constructed condition element stands in, so the entry gets one condition
            // built from that element's defaults.
            var inputConditions = input.Conditions.IsNullOrEmpty()
                                      ? new ContentFilterEntryConditionConfigurationElementCollection
                                        {
                                            new ContentFilterEntryConditionConfigurationElement()
                                        }
                                      : input.Conditions;

            conditions.AddRange(
                                from x in inputConditions
                                select new ContentFilterEntryCondition
                                       {
                                           // Null content types on the element become an empty
                                           // list, so ContentTypes on the result can be enumerated
                                           // without a null check; each content-type element
                                           // contributes its Value string.
                                           ContentTypes =
                                               x.ContentTypes != null
                                                   ? new List<string>(from c in x.ContentTypes select c.Value)
                                                   : new List<string>(),
                                           FileName = x.FileName,
                                           MinimumSize = x.MinimumSize,
                                           MaximumSize = x.MaximumSize,
                                           Scope = x.Scope
                                       }
                               );

            return new ContentFilterEntry
                   {
                       Index = input.Index,
                       Name = input.Name,
                       Conditions = conditions,
                       ActionOnUntrustedMails = input.ActionOnUntrustedMails,
                       ActionOnTrustedMails = input.ActionOnTrustedMails,
                       ActionOnWebPortalMails = input.ActionOnWebPortalMails,
                       ActionOnWebPortalMailsFallback = input.ActionOnWebPortalMailsFallback
                   };
        }

        /// <summary>
        /// Writes an entry back to a configuration element, rebuilding the condition and
        /// content-type element collections from the object's lists.
        /// </summary>
        public static ContentFilterEntryConfigurationElement Convert(this ContentFilterEntry input)
        {
            var conditions = new ContentFilterEntryConditionConfigurationElementCollection();

            // A null Conditions list leaves the collection empty; reading that element back
            // through the other Convert yields one default condition, not zero.
            if (input.Conditions != null)
            {
                conditions.AddRange(
                                    input.Conditions.Select(
                                                            x =>
                                                            {
                                                                var contentTypes =
                                                                    new ContentFilterEntryConditionContentTypeConfigurationElementCollection();

                                                                // A null ContentTypes list gives an empty
                                                                // content-type collection; otherwise each string
                                                                // becomes one element holding it in Value, mirroring
                                                                // the Value projection used when reading.
                                                                if (x.ContentTypes != null)
                                                                {
                                                                    contentTypes.AddRange(
                                                                                          x.ContentTypes.Select(
                                                                                                                c =>
                                                                                                                new ContentFilterEntryConditionContentTypeConfigurationElement
                                                                                                                {
                                                                                                                    Value = c
                                                                                                                }
                                                                                                               )
                                                                                         );
                                                                }

                                                                return
                                                                    new ContentFilterEntryConditionConfigurationElement
                                                                    {
                                                                        ContentTypes = contentTypes,
                                                                        FileName = x.FileName,
                                                                        MinimumSize = x.MinimumSize,
                                                                        MaximumSize = x.MaximumSize,
                                                                        Scope = x.Scope
                                                                    };
                                                            }
                                                           )
                                   );
            }

            return new ContentFilterEntryConfigurationElement
                   {
                       Index = input.Index,
                       Name = input.Name,
                       Conditions = conditions,
                       ActionOnUntrustedMails = input.ActionOnUntrustedMails,
                       ActionOnTrustedMails = input.ActionOnTrustedMails,
                       ActionOnWebPortalMails = input.ActionOnWebPortalMails,
                       ActionOnWebPortalMailsFallback = input.ActionOnWebPortalMailsFallback
                   };
        }
    }
}
