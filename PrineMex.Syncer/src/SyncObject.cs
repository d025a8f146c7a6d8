/*
 * Holds a dynamically typed record as a case-insensitive name-to-value map. The map is reachable
 * through dynamic member syntax (TrySetMember, TryGetMember) and through explicit SetValue,
 * GetValue and TryGetValue. Those methods take one lock for the map. An optional list of changed
 * property names uses a second lock. That list exists only when requested in the constructor, and
 * it then starts with the Root child collection name.
 */
using System.Collections.Generic;
using System.Dynamic;
using System;
using PrineMex.Syncer.Triggers;

namespace PrineMex.Syncer
{
    public class SyncObject : DynamicObject
    {
        private readonly Dictionary<string, object> _dictionary;
        private readonly List<string> _propertiesChangedList;
        private readonly object _lockPropertiesChanged = new object();
        private readonly object _lockDictionary = new object();

        public SyncObject(int capacity = 0, bool addPropertiesChanged = false)
        {
            // A capacity of zero or less falls back to a default-sized dictionary; keys ignore
            // case, so Name and NAME are the same property.
            _dictionary = capacity > 0 ? new Dictionary<string, object>(capacity, StringComparer.InvariantCultureIgnoreCase) : new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            if (!addPropertiesChanged) return;
            // Without addPropertiesChanged the list stays null, so AddPropertyChanged does nothing
            // and GetPropertiesChanged returns an empty list.
            _propertiesChangedList = new List<string>{ ChildCollection.Root.ToString()};
        }
        public IEnumerable<string> PropertiesName
        {
            get { return _dictionary.Keys; }
        }
        // If you try to set a value of a property that is
        // not defined in the class, this method is called.
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            lock (_lockDictionary)
            {
                // Indexer assignment adds or overwrites, so setting an existing name replaces its
                // value instead of failing.
                _dictionary[binder.Name] = value;
                return true;
            }
        }
        // If you try to get a value of a property
        // not defined in the class, this method is called.
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            lock (_lockDictionary)
                return _dictionary.TryGetValue(binder.Name, out result);
        }

        public void SetValue(string propertyName, object value)
        {
            lock (_lockDictionary)
            {
                _dictionary[propertyName] = value;
            }
        }

        public object GetValue(string propertyName)
        {
            lock (_lockDictionary)
            {
                // A missing name yields null, so a stored null and an absent key look alike here;
                // TryGetValue tells them apart.
                return _dictionary.TryGetValue(propertyName, out var result) ? result : null;
            }
        }
        public bool TryGetValue(string propertyName, out object value)
        {
            lock (_lockDictionary)
            {
                return _dictionary.TryGetValue(propertyName, out value);
            }
        }

        public void AddPropertyChanged(string propertyName)
        {
            if (_propertiesChangedList == null) return;
            lock (_lockPropertiesChanged)
                _propertiesChangedList.Add(propertyName);
        }

        public IReadOnlyList<string> GetPropertiesChanged()
        {
            if (_propertiesChangedList == null) return new List<string>().AsReadOnly();
            lock (_lockPropertiesChanged)
                return _propertiesChangedList.AsReadOnly();
        }
    }
}
