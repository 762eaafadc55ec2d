// Stand-in for UnityEngine.Cursor (the engine's mouse cursor): no cursor is drawn, it holds visible.
namespace UnityEngine
{
    public static class Cursor
    {
        private static bool s_Visible = true;

        public static bool visible { get { return s_Visible; } set { s_Visible = value; } }
    }
}
