using Altevel;

namespace Host
{
    /// <summary>The map of missions: for now only the way back to the menu.</summary>
    public static class MapScene
    {
        public static void Build()
        {
            var canvas = Ui.Object("Canvas", null).transform;
            Ui.Button("Menu", canvas).gameObject.AddComponent<GuiLoadMenuButton>();
        }
    }
}
