using Altevel;

namespace Host
{
    /// <summary>The battle zone of a location: for now only the way back to the menu.</summary>
    public static class BattlezoneScene
    {
        /// <summary>The names of the locations, each with its battle zone.</summary>
        public static readonly string[] Locations = { "L1" };

        public static void Build()
        {
            var canvas = Ui.Object("Canvas", null).transform;
            Ui.Button("Menu", canvas).gameObject.AddComponent<GuiLoadMenuButton>();
        }
    }
}
