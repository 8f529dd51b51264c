/*
 * Keeps alternative string values, each tied to a set of name=value keys, and keeps a shared
 * ReplacementDictionary in step with whichever value is selected. Callers register values through
 * the indexer, assign ReplacementDictionary, then call Activate. Setting Current writes the chosen
 * entry's keys into the dictionary. Reading Current returns an entry whose keys all match it, or
 * the default while inactive or when nothing matches. Deactivate removes every registered key name
 * from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TalleTro {
    public class NameValue {
        public string Name;
        public string Value;

        public NameValue() {}
    }

    internal class ConfigurationState {
        public ConfigurationState(string defaultValue) {
            this.defaultValue = new StringObject(defaultValue);
        }

        public List<StringObject> Values { get; private set; } = new List<StringObject>();

        public Dictionary<string, string> ReplacementDictionary { get; set; }

        /// <summary>
        /// The keys are joined with "+", so ["a=1","b=2"] is stored under "a=1+b=2" and the same
        /// keys in another order form a separate entry. An empty array makes Aggregate throw, and
        /// the getter throws for a combination that was never set.
        /// </summary>
        public string this[params string[] keys] {
            get {
                return states[MakeKeysIndex(keys)].Value.Data;
            }
            set {
                string keysIndex = MakeKeysIndex(keys);
                states.Remove(keysIndex);
                var obj = new StringObject(value);
                states.Add(keysIndex, new StateValue() { Keys = ParseNameValueKeys(keys), Value = obj });
                // IndexOf goes through StringObject.Equals, which compares text, so Values holds
                // each distinct text once even when several key sets share it.
                if (0 > Values.IndexOf(obj)) {
                    Values.Add(obj);
                }
            }
        }

        /// <summary>
        /// Activation passes the default through the Current setter, which applies the keys of the
        /// entry whose text equals the default.
        /// </summary>
        public void Activate() {
            active = true;
            Current = defaultValue;
        }

        public void Deactivate() {
            foreach (var state in states) {
                foreach (NameValue key in state.Value.Keys) {
                    ReplacementDictionary.Remove(key.Name);
                }
            }
            active = false;
        }

        public StringObject Current {
            get {
                if (active) {
                    foreach (var state in states) {
                        // Once the setter has recorded currentActualValue, only entries with that
                        // same text can match, even if another entry's keys are also present.
                        if (state.Value.Keys
                            .All(key => ReplacementDictionary.ContainsKey(key.Name) && (ReplacementDictionary[key.Name] == key.Value))
                            && ((null == currentActualValue) 
                            || (currentActualValue == state.Value.Value.Data))) {
                            return state.Value.Value;
                        }
                    }
                }
                return defaultValue;
            }
            // Keys of all entries are removed first so those of an earlier selection don't linger.
            // Then only the keys of the entry whose text equals value are added; if several
            // entries share that text, the last one enumerated wins.
            set {
                if (active) {
                    StateValue selected = null;
                    foreach (var state in states) {
                        foreach (NameValue key in state.Value.Keys) {
                            ReplacementDictionary.Remove(key.Name);
                        }
                        if (value.Data == state.Value.Value.Data) {
                            selected = state.Value;
                            currentActualValue = value.Data;
                        }
                    }
                    Debug.Assert(selected != null);
                    foreach (NameValue key in selected.Keys) {
                        ReplacementDictionary.Add(key.Name, key.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Everything from '?' onward is dropped and the rest is split at the first '='. For
        /// example, "lang=en?x" gives Name "lang" and Value "en", while "debug" gives Value empty.
        /// </summary>
        public static NameValue ParseNameValueKey(string key) {
            int question = key.IndexOf('?');
            if (0 <= question) {
                key = key.Substring(0, question);
            }
            var i = key.IndexOf('=');
            if (0 <= i) {
                return new NameValue() { Name = key.Substring(0, i), Value = key.Substring(i + 1) };
            }
            return new NameValue() { Name = key, Value = string.Empty };
        }

        private StringObject defaultValue;
        private Dictionary<string, StateValue> states = new Dictionary<string, StateValue>();
        private bool active = false;
        private string currentActualValue = null;

        private class StateValue {
            public NameValue[] Keys { get; set; }
            public StringObject Value { get; set; }
        }

        private static string MakeKeysIndex(string[] keys) {
            return keys.Aggregate(
                (a, b) => a + "+" + b
                );
        }

        private static NameValue[] ParseNameValueKeys(string[] keys) {
            var list = new List<NameValue>();
            foreach (string key in keys) {
                list.Add(ParseNameValueKey(key));
            }
            return list.ToArray();
        }
    }
}
