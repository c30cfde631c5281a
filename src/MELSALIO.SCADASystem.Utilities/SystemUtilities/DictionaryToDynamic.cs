using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace JaldeMex.SCADASystem
{
    /// <summary>
    /// Maps a string/object dictionary to an dynamic object allowing you to
    /// use custom dictionary objects with a dynamic interface.
    /// </summary>
    public class DictionaryToDynamic : DynamicObject
    {
        private readonly Dictionary<string, object> dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryToDynamic"/> class.
        /// </summary>
        /// <param name="dictionary">Source dictionary to wrap.</param>
        public DictionaryToDynamic(Dictionary<string, object> dictionary)
        {
            // Null and empty dictionaries are rejected.
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            if (!dictionary.Any())
            {
                throw new ArgumentException("Dictionary is empty.");
            }

            // The dictionary is kept by reference, so member sets write through to the caller's
            // instance and the caller's changes show up here.
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Gets a member from this dynamic instance.
        /// </summary>
        /// <param name="binder">The get binder (dictionary key).</param>
        /// <param name="result">The result of the member get.</param>
        /// <returns>True if the member get is successful, false otherwise.</returns>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Uses the dictionary's own key comparer. A missing key returns false and leaves the
            // outcome to the runtime binder.
            return this.dictionary.TryGetValue(binder.Name, out result);
        }

        /// <summary>
        /// Sets a member on this dynamic instance.
        /// </summary>
        /// <param name="binder">The set binder (dictionary key).</param>
        /// <param name="value">The value to set to the member.</param>
        /// <returns>True if the member set is successful, false otherwise.</returns>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Always succeeds, adding a new key or overwriting an existing one.
            this.dictionary[binder.Name] = value;
            return true;
        }
    }
}
