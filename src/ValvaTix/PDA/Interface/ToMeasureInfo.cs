/*
 * Three integers grouped in one struct, copied whole on assignment.
 */
namespace ValvaTix.PDA.Interface
{
    /// <summary>
    /// No access modifier, so visible only inside this assembly.
    /// </summary>
    struct ToMeasureInfo
    {
        public int PrevConsumo;
        public int SmallInc;
        public int BigInc;
    }
}
