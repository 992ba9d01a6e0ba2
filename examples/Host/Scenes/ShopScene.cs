using UnityEngine;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The shop: the preview models, the rider selection panel whose price buttons buy, the money panel and back.
    /// </summary>
    public static class ShopScene
    {
        public static void Build()
        {
            GameObject riderSummer = Obj("RiderSummer");
            GameObject riderWinter = Obj("RiderWinter", null, false);
            GameObject motorbike = Obj("Motorbike", null, false);

            GameObject canvas = UI("Canvas");
            MainMenuScene.MoneyPanel(canvas);
            RiderSelectionPanel panel = MainMenuScene.RiderSelection(canvas, true);
            ShopManager manager = Obj("ShopManager").AddComponent<ShopManager>()
                .Set("riderSelectionPanel", panel)
                .Set("rider_Summer", riderSummer)
                .Set("rider_Winter", riderWinter)
                .Set("motorBike", motorbike);
            Button("BackButton", canvas, manager.OnBackButtonPressed);
        }
    }
}
