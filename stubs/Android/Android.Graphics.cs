// Stand-in for the Android host (no Android workload here): the colours that the app names.
namespace Android.Graphics
{
    public struct Color
    {
        public static readonly Color LightCyan = new Color("light cyan");
        public static readonly Color Gray = new Color("grey");
        public static readonly Color Black = new Color("black");

        readonly string name;

        Color(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
