/*
 * Holds LecturaActual objects in a plain List, so they keep insertion order, duplicates are
 * allowed and there is no keyed lookup. The enumerator it returns reads that same List by index,
 * so items added before enumeration ends are also visited.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvaTix.PDA.DataModel {
    public class LecturaActualCollection : IEnumerable {

        private IList<LecturaActual> Lecturas = new List<LecturaActual>();

        public LecturaActualCollection() { }

        public LecturaActualCollection(IList<LecturaActual> lecturas) {

            if (lecturas == null)
                throw new ArgumentNullException("lecturas");

            LecturaActual c = null;

            for (int i = 0; i < lecturas.Count; i++) {
                c = lecturas[i];
                if (c == null)
                    throw new ArgumentException(
                        "Invalid type in given list: " + "null" +
                        " given, " + typeof (LecturaActual) + " required; at list position " + i + ".");

                // Unlike the keyed collections, nothing here rejects a repeated reading.
                Lecturas.Add(c);
            }
        }

        public int Count {
            get {
                return Lecturas.Count;
            }
        }

        public void AddLectura(LecturaActual lectura)
        {
            // Adds without the null check that the constructor applies.
            Lecturas.Add(lectura);
        }

        public void RemoveLectura(LecturaActual lectura){
            // List.Remove drops only the first element equal to lectura and ignores one that is
            // absent.
            Lecturas.Remove(lectura);
        }

        public IEnumerator GetEnumerator() {
            return new LecturaActualEnum(Lecturas);
        }
    }

    class LecturaActualEnum : IEnumerator {

        IList<LecturaActual> Lecturas;
        int position = -1;

        public LecturaActualEnum(IList<LecturaActual> lecturas) {
            this.Lecturas = lecturas;
        }

        public object Current {
            get {
                try {
                    return Lecturas[position];
                } catch {
                    // Any failed index read, such as Current before MoveNext at position -1, is
                    // reported as InvalidOperationException.
                    throw new InvalidOperationException("Index out of bound");
                }
            }
        }

        public bool MoveNext() {
            position++;
            return (position < Lecturas.Count);
        }

        public void Reset() {
            position = -1;
        }
    }
}
