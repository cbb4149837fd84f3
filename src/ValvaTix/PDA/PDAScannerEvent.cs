/*
 * Event arguments carrying a scan's parsed number; the settable NumContador lets PDAScanner reuse
 * one instance.
 */
using System;

namespace ValvaTix.PDA
{
    public class PDAScannerEvent : EventArgs
    {
        int numContador;
        public int NumContador
        {
            get { return numContador; }
            set { numContador = value; }
        }
        public PDAScannerEvent(int numContador)
        { this.numContador = numContador; }
    }
}
