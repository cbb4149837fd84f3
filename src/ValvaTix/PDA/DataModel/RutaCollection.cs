/*
 * Indexes Ruta objects by CodRuta in a SortedList, so lookup is by that code and enumeration runs
 * in ascending CodRuta order through RutaEnum over the Values view.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvaTix.PDA.DataModel {
    public class RutaCollection : IEnumerable {

        /// <summary>
        /// CodRuta values must be unique; SortedList.Add throws ArgumentException on a repeat.
        /// </summary>
        private SortedList<int, Ruta> Rutas = new SortedList<int, Ruta>();

        public RutaCollection() { }

        public RutaCollection(IList<Ruta> rutas) {

            if (rutas == null)
                throw new ArgumentNullException("rutas");

            Ruta c = null;

            for (int i = 0; i < rutas.Count; i++) {
                c = rutas[i];
                if (c == null)
                    throw new ArgumentException(
                        "Invalid type in given list: " + "null" +
                        " given, " + typeof (Ruta) + " required; at list position " + i + ".");

                Rutas.Add(c.CodRuta, c);
            }
        }

        public int Count {
            get {
                return Rutas.Count;
            }
        }

        public Ruta this[int codRuta] {
            get {
                // An unknown codRuta throws KeyNotFoundException.
                return Rutas[codRuta];
            }
        }

        public void AddRuta(Ruta ruta) {
            // A null ruta fails when CodRuta is read, before anything is stored.
            Rutas.Add(ruta.CodRuta, ruta);
        }

        public void RemoveRuta(Ruta ruta) {
            // Removal is by CodRuta only, and an absent code is ignored.
            Rutas.Remove(ruta.CodRuta);
        }

        public IEnumerator GetEnumerator() {
            return new RutaEnum(Rutas.Values);
        }
    }

    class RutaEnum : IEnumerator {

        IList<Ruta> Rutas;
        int position = -1;

        public RutaEnum(IList<Ruta> rutas) {
            this.Rutas = rutas;
        }

        public object Current {
            get {
                try {
                    // Reading Current before MoveNext or after the end turns the index error into
                    // InvalidOperationException.
                    return Rutas[position];
                } catch {
                    throw new InvalidOperationException("Index out of bound");
                }
            }
        }

        public bool MoveNext() {
            position++;
            // Advances first, then reports whether the new position is inside the list.
            return (position < Rutas.Count);
        }

        public void Reset() {
            position = -1;
        }
    }
}
