namespace GNET
{
    /// <summary>
    /// A named stage of a link session (login, role selection, data exchange).
    /// </summary>
    public sealed class State
    {
        public readonly string Name;

        public State(string name)
        {
            Name = name;
        }

        public override string ToString() { return Name; }
    }
}
