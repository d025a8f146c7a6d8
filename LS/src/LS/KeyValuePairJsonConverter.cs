/*
 * Lets JavaScriptSerializer read and write dictionaries and simple field-based objects through
 * plain string-keyed maps.
 */
namespace LS {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Web.Script.Serialization;


    /// <summary>
    /// Maps string-to-object dictionaries entry by entry; other types by public instance fields,
    /// by exact field name. Properties are neither read nor written.
    /// </summary>
    public class KeyValuePairJsonConverter : JavaScriptConverter {
        #region Constructor(s)

        public KeyValuePairJsonConverter() : base() { }

        #endregion

        #region Overridden Method(s)

        /// <summary>
        /// Any type other than the dictionary needs a parameterless constructor. Every public field
        /// name must be a key, or the indexer throws KeyNotFoundException, while extra keys are
        /// ignored. Values are assigned unconverted, so SetValue throws when a value's type does
        /// not fit its field.
        /// </summary>
        public override object Deserialize(IDictionary<string, object> deserializedJSObjectDictionary, Type targetType, JavaScriptSerializer javaScriptSerializer) {
            if (targetType == typeof(Dictionary<string, object>)) {
                return new Dictionary<string, object>(deserializedJSObjectDictionary);
            }
            object objectToDeserialize = Activator.CreateInstance(targetType);

            foreach (FieldInfo fieldInfo in targetType.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                fieldInfo.SetValue(objectToDeserialize, deserializedJSObjectDictionary[fieldInfo.Name]);
            }

            return objectToDeserialize;
        }

        /// <summary>
        /// Any IDictionary&lt;string, object&gt; is copied entry by entry into a new Dictionary;
        /// other objects contribute one entry per public instance field.
        /// </summary>
        public override IDictionary<string, object> Serialize(object objectToSerialize, JavaScriptSerializer javaScriptSerializer) {
            IDictionary<string, object> sourceDictionary = objectToSerialize as IDictionary<string, object>;
            if (sourceDictionary != null) {
                return new Dictionary<string, object>(sourceDictionary);
            }
            IDictionary<string, object> jsObjectDictionary = new Dictionary<string, object>();

            foreach (FieldInfo fieldInfo in objectToSerialize.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                jsObjectDictionary.Add(fieldInfo.Name, fieldInfo.GetValue(objectToSerialize));
            }

            return jsObjectDictionary;
        }

        /// <summary>
        /// Registering this converter routes only Dictionary&lt;string, object&gt; through it, so
        /// the field-based paths run only for that type or when the methods are called directly.
        /// </summary>
        public override IEnumerable<Type> SupportedTypes {
            get {
                var supportedTypes = new[] { typeof(Dictionary<string, object>) };
                return new ReadOnlyCollection<Type>(supportedTypes);
            }
        }

        #endregion
    }
}
