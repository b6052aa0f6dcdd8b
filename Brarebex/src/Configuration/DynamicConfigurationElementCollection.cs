using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A collection of <see cref="SerializableConfigurationElement"/>s of several types. Each type is
    /// registered under an XML element name (<see cref="RegisterType{T}"/>, called from the static
    /// constructor of the derived collection); an item is read as the type registered for its element
    /// name and written under its own <see cref="SerializableConfigurationElement.ConfigurationElementName"/>.
    /// </summary>
    public abstract class DynamicConfigurationElementCollection<TElement, TKey> : ConfigurationElementCollection<TElement, TKey>
        where TElement : SerializableConfigurationElement
    {
        private static readonly ConcurrentDictionary<string, Type> _ElementTypes = new ConcurrentDictionary<string, Type>();

        private DynamicConfigurationElementCollection<TElement, TKey> _UnmergeSource;

        protected DynamicConfigurationElementCollection()
        {
        }

        protected DynamicConfigurationElementCollection(IEnumerable<TElement> items)
            : base(items)
        {
        }

        /// <summary>
        /// Registers <typeparamref name="T"/> as the type of the items read under <paramref name="elementName"/>.
        /// </summary>
        protected static void RegisterType<T>(string elementName) where T : TElement
        {
            _ElementTypes[elementName] = typeof(T);
            ConfigurationKnownTypes.Register(typeof(T));
        }

        /// <summary>
        /// Called for an element whose name no type is registered under. Returns the element to read
        /// it into, or null when it is not handled; a handler that skips the element on the reader has
        /// handled it.
        /// </summary>
        protected virtual SerializableConfigurationElement OnUnknownElement(string elementName, XmlReader reader)
        {
            return null;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            SerializableConfigurationElement element;
            if (_ElementTypes.TryGetValue(elementName, out var type))
            {
                element = (SerializableConfigurationElement)Activator.CreateInstance(type, true);
            }
            else
            {
                // The handler reads the element as a reader of its own, so skipping it stops on the
                // element's last node, where the caller expects the reader.
                var subtree = reader.ReadSubtree();
                subtree.Read();
                element = OnUnknownElement(elementName, subtree);
                if (element == null)
                {
                    return subtree.ReadState == ReadState.EndOfFile || base.OnDeserializeUnrecognizedElement(elementName, reader);
                }
            }

            element.ReadFrom(reader);
            BaseAdd(element);
            return true;
        }

        /// <summary>
        /// Saving copies the items into a new collection (Unmerge), asking <see cref="CreateNewElement(string)"/>
        /// for each by the text of its key: the copy takes the type of the item with that key.
        /// </summary>
        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            _UnmergeSource = sourceElement as DynamicConfigurationElementCollection<TElement, TKey>;
            try
            {
                base.Unmerge(sourceElement, parentElement, saveMode);
            }
            finally
            {
                _UnmergeSource = null;
            }
        }

        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            var source = _UnmergeSource?.FirstOrDefault(e => _UnmergeSource.GetElementKey(e)?.ToString() == elementName);
            if (source != null)
                return (ConfigurationElement)Activator.CreateInstance(source.GetType(), true);

            return _ElementTypes.TryGetValue(elementName, out var type)
                       ? (ConfigurationElement)Activator.CreateInstance(type, true)
                       : base.CreateNewElement(elementName);
        }
    }
}
