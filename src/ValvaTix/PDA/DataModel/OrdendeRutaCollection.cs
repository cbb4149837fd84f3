/*
 * Keeps OrdenRuta objects in a SortedList keyed by the string OrdenRutaKeyString, and looks them
 * up or removes them by a contador and ruta pair joined into that string. Because the keys are
 * strings, their order is textual rather than numeric: "10|1" sorts before "9|1" since '1'
 * precedes '9'. OrdenRutaEnum then walks the Values view by index in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvaTix.PDA.DataModel {
    public class OrdenRutaCollection : IEnumerable {

        /// <summary>
        /// Each key string may occur only once; adding an OrdenRuta whose key already exists throws
        /// ArgumentException.
        /// </summary>
        private SortedList<string, OrdenRuta> Ordenes = new SortedList<string, OrdenRuta>();

        public OrdenRutaCollection() { }

        public OrdenRutaCollection(IList<OrdenRuta> ordenes) {

            if (ordenes == null)
                throw new ArgumentNullException("ordenes");

            OrdenRuta c = null;

            for (int i = 0; i < ordenes.Count; i++) {
                c = ordenes[i];
                if (c == null)
                    throw new ArgumentException(
                        "Invalid type in given list: " + "null" +
                        " given, " + typeof (OrdenRuta) + " required; at list position " + i + ".");

                // A duplicate key throws here and the constructor fails part-way through the list.
                Ordenes.Add(c.OrdenRutaKeyString, c);
            }
        }

        public void AddOrdenRuta(OrdenRuta orden) {
            Ordenes.Add(orden.OrdenRutaKeyString, orden);
        }

        public void RemoveOrdenRuta(OrdenRuta orden) {
            // Removes by the object's own key string; an absent key is ignored.
            Ordenes.Remove(orden.OrdenRutaKeyString);
        }

        public void RemoveOrdenRuta(int contador, int ruta) {
            // This builds the key as "contador|ruta", e.g. 12 and 3 give "12|3". It matches only
            // if OrdenRutaKeyString uses the same format.
            Ordenes.Remove(contador + "|" + ruta);
        }

        public int Count {
            get {
                return Ordenes.Count;
            }
        }

        /// <summary>
        /// The second argument is joined into the key the same way as ruta in RemoveOrdenRuta; a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        public OrdenRuta this[int contador, int ruta] {
            get {
                return Ordenes[contador + "|" + ruta];
            }
        }

        public IEnumerator GetEnumerator() {
            return new OrdenRutaEnum(Ordenes.Values);
        }
    }

    class OrdenRutaEnum : IEnumerator {

        IList<OrdenRuta> Ordenes;
        int position = -1;

        public OrdenRutaEnum(IList<OrdenRuta> ordenes) {
            this.Ordenes = ordenes;
        }

        public object Current {
            get {
                try {
                    // Index failures, including a read before MoveNext, surface as
                    // InvalidOperationException.
                    return Ordenes[position];
                } catch {
                    throw new InvalidOperationException("Index out of bound");
                }
            }
        }

        public bool MoveNext() {
            position++;
            // Returns false once position passes the last value, which ends a foreach loop.
            return (position < Ordenes.Count);
        }

        public void Reset() {
            position = -1;
        }
    }
}
