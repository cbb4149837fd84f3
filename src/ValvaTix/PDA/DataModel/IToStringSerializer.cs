namespace ValvaTix.PDA.DataModel
{
    /// <summary>
    /// Round-trips an object through a string; FromStringDeserialize should accept what
    /// ToStringSerialize produced.
    /// </summary>
    public interface IToStringSerializer
    {
        string ToStringSerialize(object t);
        object FromStringDeserialize(string str);
    }
}
