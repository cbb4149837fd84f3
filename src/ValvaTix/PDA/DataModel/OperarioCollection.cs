/*
 * Stores Operario objects in a SortedList keyed by their login string, giving lookup and removal
 * by login and enumeration in login sort order. OperarioEnum walks the Values view by index,
 * starting before the first element.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvaTix.PDA.DataModel {
    public class OperarioCollection : IEnumerable {

        /// <summary>
        /// Ordering uses the default string comparer, and each login may appear only once; a second
        /// Add with the same login throws ArgumentException.
        /// </summary>
        private SortedList<string, Operario> Operarios = new SortedList<string, Operario>();

        public OperarioCollection() { }

        public OperarioCollection(IList<Operario> operarios) {

            if (operarios == null)
                throw new ArgumentNullException("operarios");

            Operario c = null;

            for (int i = 0; i < operarios.Count; i++) {
                c = operarios[i];
                if (c == null)
                    throw new ArgumentException(
                        "Invalid type in given list: " + "null" +
                        " given, " + typeof (Operario) + " required; at list position " + i + ".");

                // A null login makes SortedList.Add throw ArgumentNullException.
                Operarios.Add(c.login, c);
            }
        }

        public int Count {
            get {
                return Operarios.Count;
            }
        }

        public Operario this[string login] {
            get {
                // Throws KeyNotFoundException for an unknown login.
                return Operarios[login];
            }
        }

        public void AddOperario(Operario operario) {
            Operarios.Add(operario.login, operario);
        }

        public void RemoveOperario(Operario operario) {
            Operarios.Remove(operario.login);
        }

        public void RemoveOperario(string login) {
            // An unknown login is ignored rather than reported.
            Operarios.Remove(login);
        }

        public IEnumerator GetEnumerator() {
            return new OperarioEnum(Operarios.Values);
        }
    }

    class OperarioEnum : IEnumerator {

        IList<Operario> Operarios;
        int position = -1;

        public OperarioEnum(IList<Operario> operarios) {
            this.Operarios = operarios;
        }

        public object Current {
            get {
                try {
                    return Operarios[position];
                } catch {
                    throw new InvalidOperationException("Index out of bound");
                }
            }
        }

        public bool MoveNext() {
            position++;
            // The first call moves to index 0; once position reaches Count it returns false, and
            // Current then throws.
            return (position < Operarios.Count);
        }

        public void Reset() {
            position = -1;
        }
    }
}
