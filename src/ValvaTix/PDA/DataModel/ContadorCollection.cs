/*
 * Keeps Contador objects in a SortedList keyed by NumContador, so lookups go by that number and
 * enumeration yields them in ascending NumContador order. GetEnumerator hands ContadorEnum the
 * list's Values view, which the enumerator walks by index from the first entry up to Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvaTix.PDA.DataModel {
    public class ContadorCollection : IEnumerable {

        /// <summary>
        /// Keys must be unique: SortedList.Add throws ArgumentException when a second Contador has
        /// the same NumContador.
        /// </summary>
        private SortedList<int, Contador> Contadores = new SortedList<int, Contador>();

        public ContadorCollection() { }

        public ContadorCollection(IList<Contador> contadores) {

            if (contadores == null)
                throw new ArgumentNullException("contadores");

            Contador c = null;

            for (int i = 0; i < contadores.Count; i++) {
                c = contadores[i];
                if (c == null)
                    throw new ArgumentException(
                        "Invalid type in given list: " + "null" +
                        " given, " + typeof (Contador) + " required; at list position " + i + ".");

                // A duplicate NumContador throws here, so the constructor stops part-way through
                // the list and no collection is returned.
                Contadores.Add(c.NumContador, c);
            }
        }

        public int Count {
            get {
                return Contadores.Count;
            }
        }

        public Contador this[int numContador] {
            get {
                // Throws KeyNotFoundException when no Contador has that number.
                return Contadores[numContador];
            }
        }

        public void AddContador(Contador contador) {
            Contadores.Add(contador.NumContador, contador);
        }

        public void RemoveContador(Contador contador) {
            // Removing a number that is not present does nothing.
            Contadores.Remove(contador.NumContador);
        }

        public void RemoveContador(int numContador) {
            Contadores.Remove(numContador);
        }

        public IEnumerator GetEnumerator() {
            return new ContadorEnum(Contadores.Values);
        }
    }

    class ContadorEnum : IEnumerator {

        IList<Contador> Contadores;
        int position = -1;

        public ContadorEnum(IList<Contador> contadores) {
            this.Contadores = contadores;
        }

        public object Current {
            get {
                try {
                    // Before the first MoveNext the position is -1, and after the last entry it
                    // equals Count; both make the index read fail, and that failure is rethrown as
                    // InvalidOperationException.
                    return Contadores[position];
                } catch {
                    throw new InvalidOperationException("Index out of bound");
                }
            }
        }

        public bool MoveNext() {
            position++;
            return (position < Contadores.Count);
        }

        public void Reset() {
            position = -1;
        }
    }
}
