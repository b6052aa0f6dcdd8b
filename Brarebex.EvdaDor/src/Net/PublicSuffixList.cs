/*
 * Answers public-suffix questions about host names from rules in the public suffix list text
 * format. It finds a domain's organizational domain and decides whether a URL's host lies under a
 * known ICANN suffix. LoadAsync reads the rules once into two label tries keyed from the top-level
 * label down: one holds ICANN rules only, the other ICANN and private rules.
 * GetOrganizationalDomainOrNull walks the combined trie and lets domains added through
 * AddExceptionDomains keep their full name. IsPublicUrl walks the ICANN trie and refuses unknown
 * top-level labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using InfiniTec.Collection.Generic;

using Brarebex.Collections.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.Mime;
using Brarebex.EvdaDor.Mime.Urls;
using Brarebex.EvdaDor.Text;

namespace Brarebex.EvdaDor.Net
{
    public class PublicSuffixList : IPublicSuffixList
    {
        /// <summary>
        /// Labels are split on both the ASCII full stop and the ideographic full stop, in rules and
        /// in queried domains alike.
        /// </summary>
        private static readonly char[] _Separator = { '.', '。' };
        /// <summary>
        /// Compared ignoring case, so adding the same domain in another casing has no further
        /// effect.
        /// </summary>
        private readonly HashSet<string> _ExceptionDomains = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Node _IcannAndPrivateDomainEntries;
        private readonly Node _IcannDomainEntries;

        private PublicSuffixList(Node icannDomainEntries, Node icannAndPrivateDomainEntries)
        {
            _IcannDomainEntries = icannDomainEntries;
            _IcannAndPrivateDomainEntries = icannAndPrivateDomainEntries;
        }

        /// <summary>
        /// The instance is created only after both tries are complete; cancellation is checked
        /// before each line is read.
        /// </summary>
        public static async Task<PublicSuffixList> LoadAsync(Stream stream, CancellationToken cancellationToken)
        {
            var icannDomainsRoot = new Node(null);
            // Each root gets a "*" child so that a top-level label with no rule still matches
            // during lookup, unless the lookup is told to refuse that match.
            icannDomainsRoot.Children.Add(new Node("*"));

            var icannAndPrivateDomainsRoot = new Node(null);
            icannAndPrivateDomainsRoot.Children.Add(new Node("*"));

            using (var reader = new StreamReader(stream))
            {
                // Rules count as ICANN until a comment line holds the END ICANN DOMAINS or BEGIN
                // PRIVATE DOMAINS marker; after that they go only into the combined trie.
                bool isIcannDomain = true;

                while (true)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var line = await reader.ReadLineAsync();
                    if (line == null)
                    {
                        break;
                    }

                    // Blank and comment lines carry no rule, but comment lines are checked for the
                    // section markers before being skipped.
                    if (line.IsNullOrWhiteSpace() || line.StartsWith("//", StringComparison.Ordinal))
                    {
                        if (line.Contains("END ICANN DOMAINS", StringComparison.OrdinalIgnoreCase) || line.Contains("BEGIN PRIVATE DOMAINS", StringComparison.OrdinalIgnoreCase))
                        {
                            isIcannDomain = false;
                        }

                        continue;
                    }

                    // Only the text up to the first space forms the rule; empty labels from
                    // doubled dots are dropped by the split.
                    var index = line.IndexOf(" ", StringComparison.Ordinal);
                    string[] entryParts = (index == -1 ? line : line.Substring(0, index)).Split(
                                                                                                _Separator,
                                                                                                StringSplitOptions.RemoveEmptyEntries
                                                                                               );

                    var icannCurrentElement = icannDomainsRoot;
                    var icannAndPrivateCurrentElement = icannAndPrivateDomainsRoot;
                    // Labels are inserted right to left, so "b.a.jp" creates or reuses jp, then a,
                    // then b, and only b's node is flagged as a rule end; a stays unflagged unless
                    // another rule ends there.
                    for (int i = entryParts.Length - 1; i >= 0; i--)
                    {
                        if (isIcannDomain)
                        {
                            icannCurrentElement = icannCurrentElement.Children.GetOrAdd(entryParts[i], s => new Node(s));

                            if (i == 0)
                            {
                                icannCurrentElement.IsEndNode = true;
                            }
                        }

                        icannAndPrivateCurrentElement = icannAndPrivateCurrentElement.Children.GetOrAdd(entryParts[i], s => new Node(s));

                        if (i == 0)
                        {
                            icannAndPrivateCurrentElement.IsEndNode = true;
                        }
                    }
                }
            }

            return new PublicSuffixList(icannDomainsRoot, icannAndPrivateDomainsRoot);
        }

        /// <summary>
        /// Exception domains are later matched against the whole queried domain only, not against
        /// its subdomains.
        /// </summary>
        public void AddExceptionDomains(IEnumerable<string> exceptionDomains)
        {
            foreach (string exceptionDomain in exceptionDomains)
            {
                _ExceptionDomains.TryAdd(exceptionDomain);
            }
        }

        /// <summary>
        /// Example: with "mail.example.com" added as an exception, querying it returns
        /// "mail.example.com" instead of "example.com"; a domain with no organizational domain
        /// still gives null.
        /// </summary>
        public string GetOrganizationalDomainOrNull(string domain, bool allowInvalidTlds = true)
        {
            var organizationalDomain = GetOrganizationalDomainOrNullInternal(_IcannAndPrivateDomainEntries, domain, allowInvalidTlds);

            if (organizationalDomain != null && _ExceptionDomains.Contains(domain))
            {
                return domain;
            }

            return organizationalDomain;
        }

        private static string GetOrganizationalDomainOrNullInternal(
            Node root,
            string domain,
            bool allowInvalidTlds = true)
        {
            if (domain.IsNullOrEmpty() || domain[0] == '.')
            {
                return null;
            }

            // Each matched label is kept with whether its trie node ends a rule, which later
            // decides where the suffix is cut.
            var publicSuffixParts = new Stack<(string, bool)>();
            // The array is pushed in order, so the top-level label is popped first.
            var domainParts = new Stack<string>(domain.Split(_Separator, StringSplitOptions.RemoveEmptyEntries));

            Node currentElement = root;

            while (domainParts.Any() && currentElement.Children.Any())
            {
                string domainPart = domainParts.Pop();
                // Punycode labels are compared in Unicode form, but the original label is what
                // gets stored and returned.
                string domainPartConverted = domainPart.StartsWith("xn--", StringComparison.OrdinalIgnoreCase)
                                                 ? SafeIdnMapping.ToUnicode(domainPart)
                                                 : domainPart;

                // An exact label is preferred over a wildcard at the same level.
                if (currentElement.Children.TryGetItem(domainPartConverted, out Node subElement) ||
                    currentElement.Children.TryGetItem("*", out subElement))
                {
                    if (!allowInvalidTlds && subElement.Name == "*" && currentElement == root)
                    {
                        // A single, unknown TLD was queried. Since new tlds can be created at any time wild card TLDs must be treated as permitted for any TLD
                        return null;
                    }

                    currentElement = subElement;

                    if (currentElement.NodeType == NodeType.Exception)
                    {
                        domainParts.Push(domainPart);
                        break;
                    }

                    publicSuffixParts.Push((domainPart, currentElement.IsEndNode));
                }
                else
                {
                    domainParts.Push(domainPart);
                    // Labels below the nearest rule end go back to the domain, so the
                    // registrable label sits directly under a matched rule.
                    while (publicSuffixParts.Count > 1 && !publicSuffixParts.Peek().Item2)
                    {
                        domainParts.Push(publicSuffixParts.Pop().Item1);
                    }

                    break;
                }
            }

            // When every label matched and the walk ended on a rule end, the whole domain is a
            // public suffix and the method falls through to null.
            if (domainParts.Any() || !currentElement.IsEndNode)
            {
                PooledStringBuilder pooledStringBuilder = PooledStringBuilder.GetInstance();
                StringBuilder builder = pooledStringBuilder.Builder;

                if (domainParts.Any())
                {
                    // When a wildcard node is encountered, the next label might already be the target domain.
                    // E.g. when asking for "example.bar" in a dns tree of "*.foo", "example" would be the target domain and not the wildcard node itself.
                    builder.Append(domainParts.Pop());
                }
                else
                {
                    (string publicSuffixPart, bool isEndNode) lastPublicSuffixPart;

                    // With no labels left, the suffix is cut back to the nearest rule end, and the
                    // label above it becomes the organizational one. Example with rule "jp" and an
                    // unflagged node "bar" under it: "bar.jp" pops bar, stops at jp and yields
                    // "bar.jp". A lone unknown label such as "foo" leaves nothing below and yields
                    // null.
                    do
                    {
                        lastPublicSuffixPart = publicSuffixParts.Pop();
                    } while (publicSuffixParts.Any() && !publicSuffixParts.Peek().Item2);

                    if (publicSuffixParts.Count == 0)
                    {
                        // The domain is explicitly marked as public and no longer a single label is left in the domain, so there aren't any suffixes to return
                        return null;
                    }

                    publicSuffixParts.Push(lastPublicSuffixPart);
                }

                // Suffix labels are appended from the highest remaining label down to the
                // top-level label, separated by dots.
                while (publicSuffixParts.Any())
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(".");
                    }

                    builder.Append(publicSuffixParts.Pop().Item1);
                }

                return pooledStringBuilder.ToStringAndFree();
            }

            return null;
        }

        /// <inheritdoc />
        public bool IsPublicUrl(LocatedUrl url)
        {
            // A host counts as public when an ICANN rule gives it an organizational domain; a host
            // that is itself a suffix, or whose top-level label has no rule, does not.
            return GetOrganizationalDomainOrNullInternal(_IcannDomainEntries, url.Url.Host, false) != null;
        }

        /// <summary>
        /// Lookup acts only on Exception; wildcards are found by their "*" name, and Root marks the
        /// nameless trie roots.
        /// </summary>
        private enum NodeType
        {
            None = 0,
            Wildcard = 1,
            Exception = 2,
            Root = 3
        }

        private sealed class Node
        {
            /// <summary>
            /// A leading "!" marks an exception rule and is stripped from the stored name; any name
            /// starting with "*" is stored as just "*".
            /// </summary>
            public Node(string name)
            {
                if (name.IsNullOrEmpty())
                {
                    NodeType = NodeType.Root;
                    return;
                }

                switch (name[0])
                {
                    case '!':
                        NodeType = NodeType.Exception;
                        Name = name.Substring(1);
                        break;

                    case '*':
                        NodeType = NodeType.Wildcard;
                        Name = "*";
                        break;

                    default:
                        Name = name;
                        break;
                }
            }

            public NodeType NodeType { get; }

            public string Name { get; }

            /// <summary>
            /// Children are keyed by name ignoring case, so "COM" and "com" share one node.
            /// </summary>
            public KeyedCollection<string, Node> Children { get; } = new KeyedCollection<string, Node>(n => n.Name, StringComparer.OrdinalIgnoreCase, null);

            /// <summary>
            /// Set while loading on the node of each rule's leftmost label; lookup uses it to cut
            /// the suffix back and to recognize a domain that is itself a suffix.
            /// </summary>
            public bool IsEndNode { get; internal set; }
        }
    }
}
